/*
 * PlaySound spawns soundEffect at optionalPosition, or at this object when that is unset. With
 * oneTime set, only the first call spawns.
 */
using UnityEngine;

public class SoundEvent : MonoBehaviour {
		public Transform soundEffect;
		public Transform optionalPosition;
		public bool oneTime;
		private bool hasPlayed;

		public void PlaySound () {
				if (oneTime) {
						if (hasPlayed) {
								return;
						}
						hasPlayed = true;
				}
				Vector3 soundPosition = optionalPosition ? optionalPosition.position : transform.position;
				Instantiate(soundEffect, soundPosition, soundEffect.rotation);
		}
}
