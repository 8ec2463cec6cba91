/*
 * Only looks up the Mover on this object at Start.
 */
using UnityEngine;

public class NinjaSounds : MonoBehaviour {
		public Transform landingSound;
		private Mover mover;
		private Transform landingSoundPlaying;

		void Start () {
				mover = GetComponent<Mover>();
		}
}
