/*
 * A music track with a static active song and a static mute flag. Volume is kept in virtualVolume
 * and written to the AudioSource only while not muted. FixedUpdate applies the mute flag each
 * step, then moves virtualVolume toward the target or toward zero by fadeSpeed per second.
 * ChangeSong fades out the active song, makes this one active and restarts it from silence.
 */
using UnityEngine;

public class Song : MonoBehaviour {
		public bool playOnAwake = true;
		private static Song activeSong;
		private FadeDirection fadeDirection;
		private float targetVolume;
		private float virtualVolume;
		private static float fadeSpeed = 1;
		public static bool mute = false;
	
		void Awake () {
				if (playOnAwake) {
						activeSong = this;
						GetComponent<AudioSource>().Play();
				}
				// The AudioSource volume set in the scene becomes the fade-in target.
				virtualVolume = GetComponent<AudioSource>().volume;
				targetVolume = virtualVolume;
				if (mute) {
						Mute();
				}
				ApplyVolume();
		}

		void FixedUpdate () {
				HandleMuting();
				if (fadeDirection == FadeDirection.down) {
						HandleFadeOut();
				}
				else if (fadeDirection == FadeDirection.up) {
						HandleFadeIn();
				}
		}

		void HandleMuting () {
				// Mute state is reapplied every step, so changing the static flag takes effect
				// within one physics step.
				if (mute) {
						Mute();
				}
				else {
						Unmute();
				}
		}

		void ApplyVolume () {
				if (!mute) {
						GetComponent<AudioSource>().volume = virtualVolume;
				}
		}

		void HandleFadeIn () {
				virtualVolume += Time.fixedDeltaTime * fadeSpeed;
				if (virtualVolume >= targetVolume) {
						virtualVolume = targetVolume;
						fadeDirection = FadeDirection.none;
				}
				ApplyVolume();
		}

		void HandleFadeOut () {
				// A fade-out ends at volume 0.
				virtualVolume -= Time.deltaTime * fadeSpeed;
				if (virtualVolume <= 0) {
						virtualVolume = 0;
						fadeDirection = FadeDirection.none;
				}
				ApplyVolume();
		}

		public static void SetFadeSpeed (float value) {
				fadeSpeed = value;
		}

		public static void StopPlaying () {
				if (activeSong) {
						activeSong.FadeOut();
				}
		}

		/// <summary>
		/// Fades from 0 up to the song's own volume, at fadeSpeed per second.
		/// </summary>
		public void FadeIn () {
				virtualVolume = 0;
				ApplyVolume();
				fadeDirection = FadeDirection.up;
				GetComponent<AudioSource>().Play();
		}

		public void FadeOut () {
				fadeDirection = FadeDirection.down;
		}

		[Signal]
		void ChangeSong () {
				if (activeSong) {
						activeSong.FadeOut();
				}
				activeSong = this;
				FadeIn();
		}

		public void Play () {
				ChangeSong();
		}

		public void Mute () {
				GetComponent<AudioSource>().volume = 0;
		}

		public void Unmute () {
				GetComponent<AudioSource>().volume = virtualVolume;
		}

		public enum FadeDirection {
				none,
				up,
				down
		}
}
