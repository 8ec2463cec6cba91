/*
 * Lowers the AudioSource volume by fadeSpeed per second and destroys the whole object at zero.
 */
using UnityEngine;

public class AudioFadeOut : MonoBehaviour {
		public float fadeSpeed;

		void FixedUpdate () {
				GetComponent<AudioSource>().volume -= fadeSpeed * Time.fixedDeltaTime;
				if (GetComponent<AudioSource>().volume <= 0) {
						Destroy(gameObject);
				}
		}
}
