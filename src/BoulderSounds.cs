/*
 * Plays rolling and impact sounds for a rolling body. The rotation made on each step is summed
 * until it reaches angleForSoundStart. The rolling sound then starts once, and its volume follows
 * how far the body turned that step. A collision picks a big or small impact sound from the
 * velocity stored on the step before contact.
 */
using UnityEngine;
using System.Collections;

public class BoulderSounds : MonoBehaviour{
	public string rollingSound;
	public string rollingVolumeEvent;
	public string smallCollisionSound;
	public string bigCollisionSound;
	public float angleToVolumeFactor = 0.1f;
	public float smallCollisionSpeed = 3f;
	public float bigCollisionSpeed = 5f;
	public float angleForSoundStart = 15f;
	private Vector2 oldVelocity;
	private float oldAngle;
	private float totalAngle;
	private bool soundStarted;

	void Start(){
		oldAngle = transform.eulerAngles.z;
	}

	void FixedUpdate(){
		// DeltaAngle handles wrap-around, so moving from 359 to 1 degree counts as 2 degrees, not
		// 358.
		float deltaAngle = Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.z, oldAngle));
		totalAngle += deltaAngle;
		HandleSoundStart();
		if (soundStarted){
			// Turning 20 degrees in one step with factor 0.1 gives a volume of 2.
			float volume = deltaAngle*angleToVolumeFactor;
			SoundManager.ChangeSoundVolume(rollingVolumeEvent,volume,gameObject);
		}
		oldAngle = transform.eulerAngles.z;
		// Stored for OnCollisionEnter2D, so the impact sound is chosen from the speed before
		// contact.
		oldVelocity = GetComponent<Rigidbody2D>().velocity;
	}

	void HandleSoundStart(){
		if (soundStarted) {return;}
		if( totalAngle>=angleForSoundStart){
			SoundManager.PlayParentedSound(rollingSound,gameObject);
			soundStarted=true;
		}
	}

	void OnCollisionEnter2D(Collision2D collision) {
		if (oldVelocity.magnitude >= bigCollisionSpeed) {
			SoundManager.PlayParentedSound(bigCollisionSound, gameObject);
		}
		else if (oldVelocity.magnitude >= smallCollisionSpeed) {
			SoundManager.PlayParentedSound(smallCollisionSound, gameObject);
		}
	}
}
