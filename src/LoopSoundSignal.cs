/*
 * Plays looping sound objects on signal. Start can spawn one at full volume. PlaySound fades out
 * the current copy by adding AudioFadeOut and spawns a new copy that fades in. StopPlaying only
 * fades out the current copy, which then destroys itself at zero volume.
 */
using UnityEngine;

public class LoopSoundSignal : MonoBehaviour {
		public Transform soundEffect;
		public float fadeSpeed = 1;
		public bool startOn = true;
		private Transform playingEffect;

		void Start () {
				if (startOn) {
						playingEffect = Instantiate(soundEffect, transform.position, soundEffect.rotation) as Transform;
				}
		}

		[Signal]
		void PlaySound () {
				if (playingEffect) {
						StopPlaying();
				}
				StartPlaying();
		}

		void StartPlaying () {
				playingEffect = Instantiate(soundEffect, transform.position, soundEffect.rotation) as Transform;
				AudioFadeIn fadeIn = playingEffect.gameObject.AddComponent<AudioFadeIn>();
				fadeIn.fadeSpeed = fadeSpeed;
		}

		[Signal]
		void StopPlaying () {
				if (!playingEffect) {
						return;
				}
				AudioFadeOut fadeOut = playingEffect.gameObject.AddComponent<AudioFadeOut>();
				fadeOut.fadeSpeed = fadeSpeed;
		}
}
