/*
 * Picks a landing sound by fall height. StartDrop records the start height once per drop, and
 * PlayDropSound chooses an entry and ends the drop.
 */
using UnityEngine;

public class NinjaDropSounds : MonoBehaviour {
		public Rigidbody2D ninjaRigidbody;
		public SoundEventAndValue[] soundEvents;
		private float dropStartHeight;
		private bool dropInProgress;

		public void PlayDropSound () {
				int sound = 0;
				float heightDifference = Mathf.Abs(transform.position.y - dropStartHeight);
				// Stops at the first value above the height. With values 0, 2 and 5, a 3 unit drop
				// plays entry 1; entry 0 is the fallback.
				for (int i = 0; i < soundEvents.Length; i++) {
						if (soundEvents[i].value > heightDifference) {
								break;
						}
						sound = i;
				}
				SoundManager.PlayParentedSound(soundEvents[sound].soundEvent, gameObject);
				dropInProgress = false;
		}

		public void StartDrop () {
				if (dropInProgress) {
						return;
				}
				dropStartHeight = transform.position.y;
				dropInProgress = true;
		}
}
