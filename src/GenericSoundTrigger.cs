/*
 * Plays enterSound or exitSound as a collider enters or leaves the trigger. With counterPart set,
 * only that object counts and sounds are parented to it. Otherwise any collider counts and sounds
 * parent here.
 */
using UnityEngine;

public class GenericSoundTrigger : MonoBehaviour {
		public GameObject counterPart;
		public string enterSound;
		public string exitSound;

		void OnTriggerEnter2D ( Collider2D other ) {
				if (counterPart && other.gameObject != counterPart) {
						return;
				}
				GameObject soundParent = counterPart ? counterPart : gameObject;
				SoundManager.PlayParentedSound(enterSound, soundParent);
		}

		void OnTriggerExit2D ( Collider2D other ) {
				if (counterPart && other.gameObject != counterPart) {
						return;
				}
				GameObject soundParent = counterPart ? counterPart : gameObject;
				SoundManager.PlayParentedSound(exitSound, soundParent);
		}
}
