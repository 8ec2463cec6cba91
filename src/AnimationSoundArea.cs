/*
 * Lets a PlaySoundFromAnimation play only while a collider stays in this trigger. Awake can mute
 * it at start, and each OnTriggerStay2D allows sound again and pushes back a delayed DisableSound.
 * Sound is therefore muted about 0.1 seconds after the last stay callback.
 */
using UnityEngine;

public class AnimationSoundArea : MonoBehaviour {
		public PlaySoundFromAnimation soundSource;
		public bool disableSoundsAtStart = true;
		private static float disableDelay = 0.1f;
		private bool ninjaWasOnArea;


		void Awake () {
				if (disableSoundsAtStart) {
						soundSource.soundAllowed = false;
				}
		}

		void OnTriggerStay2D (Collider2D other) {
				if (!soundSource) {
						return;
				}
				if (!ninjaWasOnArea) {
						soundSource.soundAllowed = true;
				}
				ninjaWasOnArea = true;
				// Restarting the invoke keeps the mute from firing while stay callbacks keep
				// arriving.
				CancelInvoke("DisableSound");
				Invoke("DisableSound", disableDelay);
		}

		void DisableSound () {
				soundSource.soundAllowed = false;
				ninjaWasOnArea = false;
		}

		[Signal]
		void Enable () {
				GetComponent<Collider2D>().enabled = true;
				enabled = true;
		}

		[Signal]
		void Disable () {
				GetComponent<Collider2D>().enabled = false;
				enabled = false;
		}
}
