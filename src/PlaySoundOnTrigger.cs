/*
 * Plays sound on any trigger entry; with oneHit set, the object is destroyed after the first.
 */
using UnityEngine;

public class PlaySoundOnTrigger : MonoBehaviour {
		public string sound;
		public bool oneHit;

		void OnTriggerEnter2D ( Collider2D other ) {
				SoundManager.PlayParentedSound(sound, gameObject);
				if (oneHit) {
						Destroy(gameObject);
				}
		}
}
