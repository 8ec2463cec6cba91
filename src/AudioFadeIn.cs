/*
 * Starts the AudioSource silent, then raises its volume by fadeSpeed per second back to the
 * original volume, and then removes only this component.
 */
using UnityEngine;

public class AudioFadeIn : MonoBehaviour {
		public float fadeSpeed;
		private float targetVolume;

		void Awake () {
				targetVolume = GetComponent<AudioSource>().volume;
				GetComponent<AudioSource>().volume = 0;
		}

		void FixedUpdate () {
				GetComponent<AudioSource>().volume += fadeSpeed * Time.fixedDeltaTime;
				if (GetComponent<AudioSource>().volume >= targetVolume) {
						GetComponent<AudioSource>().volume = targetVolume;
						Destroy(this);
				}
		}
}
