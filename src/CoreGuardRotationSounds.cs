/*
 * Plays a sound tied to this object and raises its pitch with how far the object turned since the
 * last physics step. The first instance reads the base pitch from the audio component whose
 * listener matches soundEvent. Later instances reuse that pitch from a static field.
 */
using UnityEngine;
using Fabric;

public class CoreGuardRotationSounds : MonoBehaviour {
	
	public string soundEvent;
	public string soundOffEvent;
	public string pitchChangeEvent;
	public float pitchEffectAmount = 0.1f;
	
	private float oldAngle;
	/// <summary>
	/// Shared by all instances and kept once found, so the search runs only for the first instance.
	/// </summary>
	static float? startPitch;
	
	void Start() {
		oldAngle = transform.eulerAngles.z;
		SoundManager.PlayParentedSound(soundEvent, gameObject);
		if (startPitch == null) {
			startPitch = FindAudioComponent(EventManager.Instance.transform).Pitch;
		}
		else {
			SoundManager.ChangeSoundPitch(pitchChangeEvent, startPitch.Value, gameObject);
		}
	}
	
	void FixedUpdate() {
		float delta = Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.z, oldAngle));
		// Turning 5 degrees in one step with an amount of 0.1 adds 0.5 to the base pitch.
		float pitchEffect = delta * pitchEffectAmount;
		SoundManager.ChangeSoundPitch(pitchChangeEvent, startPitch.Value + pitchEffect, gameObject);
		oldAngle = transform.eulerAngles.z;
	}
	
	/// <summary>
	/// Depth-first: checks this transform, then each child in turn, and returns the first match or
	/// null.
	/// </summary>
	private AudioComponent FindAudioComponent(Transform target) { 
		EventListener eventListener = target.GetComponent<EventListener>();
		if (eventListener && eventListener._eventName == soundEvent) {
			return target.GetComponent<AudioComponent>();
		}
		AudioComponent result = null;
		foreach (Transform child in target) {
			result = FindAudioComponent(child);
			if (result) {
				return result;
			}
		}
		return null;
	}

	[Signal]
	private void TurnSoundOff() {
		SoundManager.PlayParentedSound(soundOffEvent, gameObject);
	}
}
