/*
 * Turns off the BoulderSounds component of a collider entering this trigger after delay seconds,
 * through an Invoke that names DisableSounds as a string.
 */
using UnityEngine;

public class BoulderSoundDisabler : MonoBehaviour {
	public float delay = 2.5f;

	BoulderSounds boulderSounds;

	void OnTriggerEnter2D(Collider2D other) {
		BoulderSounds sounds = other.GetComponent<BoulderSounds> ();
		if (sounds) {
			boulderSounds = sounds;
			Invoke ("DisableSounds",delay);
		}
	}

	void DisableSounds() {
		boulderSounds.enabled = false;
	}
}
