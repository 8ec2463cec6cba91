/*
 * Spawns a copy of wingSound here and parents it to this object so it follows.
 */
using UnityEngine;

public class FlyingEnemySoundPlayer : MonoBehaviour {
		public Transform wingSound;

		public void PlayWingSound () {
				Transform wingSoundClone = Instantiate(wingSound, transform.position, transform.rotation) as Transform;
				wingSoundClone.parent = transform;
		}
}
