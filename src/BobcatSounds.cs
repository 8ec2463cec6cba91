/*
 * Drives the vehicle's looping wheel and cannon-turn sounds from its physics state on each step.
 * Each loop is created from a prefab as a child only when needed. It is stopped by attaching an
 * AudioFadeOut, not by destroying it here. The wheel loop is wanted while horizontal speed is at
 * least 0.1. The cannon loop is wanted in Cannon mode while the last rotation speed is above
 * speedForShuttingRotationSound, and its pitch rises with that speed.
 */
using UnityEngine;
using System.Collections;

public class BobcatSounds : MonoBehaviour{
	public float wheelsFadeSpeed;
	public float cannonFadeSpeed;
	public Transform wheelsSoundPrefab;
	public Transform cannonRotationSoundPrefab;
	private static float wheelSoundThreshold = 0.1f;
	private Transform wheelsSound;
	private Transform cannonRotationSound;
	private Bobcat bobcat;
	private float cannonStartPitch;
	public float speedForShuttingRotationSound = 0.05f;
	public float cannonRotationEffect = 0.1f;

	void Start(){
		bobcat = GetComponent<Bobcat>();
		// The base pitch is read from the prefab, so every new instance's pitch is set from the
		// same starting value.
		cannonStartPitch = cannonRotationSoundPrefab.GetComponent<AudioSource>().pitch;
	}

	void FixedUpdate(){
		if (Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x) >= wheelSoundThreshold) {
			HandleWheels();
		}
		else if (wheelsSound) {
			// HandleWheels creates a new loop only once this reference reads as null.
			AudioFadeOut fadeOut = wheelsSound.gameObject.AddComponent<AudioFadeOut>();
			fadeOut.fadeSpeed = wheelsFadeSpeed;
		}
		if (bobcat.IsMode (Bobcat.Mode.Cannon)) {
			HandleCannonRotation();
		}
		else if (cannonRotationSound) {
			KillCannonRotationSound();
		}
	}

	void KillCannonRotationSound() {
		AudioFadeOut fadeOut = cannonRotationSound.gameObject.AddComponent<AudioFadeOut>();
		fadeOut.fadeSpeed = cannonFadeSpeed;
	}

	void HandleWheels() {
		// Only one wheel loop is kept at a time.
		if (wheelsSound) {return;}
		wheelsSound = Instantiate(wheelsSoundPrefab, transform.position, wheelsSoundPrefab.rotation) as Transform;
		wheelsSound.parent = transform;
		wheelsSound.GetComponent<VelocityLoopSound>().targetRigidbody = GetComponent<Rigidbody2D>();
	}

	void HandleCannonRotation(){
		float speed = bobcat.PreviousRotationSpeed;
		if (cannonRotationSound) {
			if (RotationSoundLegal){
				KillCannonRotationSound();
				return;
			}
			// With base pitch 1, speed 2 and cannonRotationEffect 0.1, the pitch becomes 1.2.
			cannonRotationSound.GetComponent<AudioSource>().pitch = cannonStartPitch + (speed * cannonRotationEffect);
		}
		else if (!RotationSoundLegal) {
			cannonRotationSound = Instantiate(cannonRotationSoundPrefab, transform.position, cannonRotationSoundPrefab.rotation) as Transform;
			cannonRotationSound.parent = transform;
		}
	}

	/// <summary>
	/// True at or below speedForShuttingRotationSound. At that point a running loop is faded out
	/// and no new one is started.
	/// </summary>
	bool RotationSoundLegal {
		get {return bobcat.PreviousRotationSpeed <= speedForShuttingRotationSound;}
	}
}
