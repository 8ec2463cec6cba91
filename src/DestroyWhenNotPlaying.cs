/*
 * Destroys the object once its AudioSource stops playing.
 */
using UnityEngine;

public class DestroyWhenNotPlaying : MonoBehaviour {
		void FixedUpdate () {
				if (!GetComponent<AudioSource>().isPlaying) {
						Destroy(gameObject);
				}
		}
}
