/*
 * Plays start, delayed loop and stop sound events when this object's Ninja starts or stops walking
 * on the ground, detected by comparing with the previous frame.
 */
using UnityEngine;

public class RobotWalkSounds : MonoBehaviour {
	private Ninja ninja;
	private bool wasWalking;

	public string walkStartEvent, walkLoopEvent, walkStopEvent;
	public float loopDelay = 0.63f;

	void Start () {
		ninja = GetComponent<Ninja>();
	}
	
	void Update () {
		bool walking = ninja.Grounded && ninja.Walking;

		if(!wasWalking && walking){
			SoundManager.PlayParentedSound(walkStartEvent, gameObject);
			// The loop event plays once after loopDelay; stopping sooner cancels it, along with
			// any other pending Invoke on this component.
			Invoke("PlayLoopSound", loopDelay);
		}else if(wasWalking && !walking){
			SoundManager.PlayParentedSound(walkStopEvent, gameObject);
			CancelInvoke();
		}

		wasWalking = walking;
	}

	void PlayLoopSound(){
		SoundManager.PlayParentedSound(walkLoopEvent, gameObject);
	}
}
