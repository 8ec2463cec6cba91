/*
 * While the Mover is grounded and speed is above 0.1, footStepsSound spawns each time an interval
 * Timer's FixedTick returns true. Stopping or leaving the ground drops the timer, so the next walk
 * starts a fresh one.
 */
using UnityEngine;

public class FootstepsSound : MonoBehaviour {
		public Transform footStepsSound;
		public float interval;
		private Mover mover;
		private Timer intervalTimer;
	
		void Start () {
				mover = GetComponent<Mover>();
		}

		void FixedUpdate () {
				if (!mover.Grounded || GetComponent<Rigidbody2D>().velocity.magnitude <= 0.1f) {
						intervalTimer = null;
						return;
				}
				if (intervalTimer == null) {
						intervalTimer = new Timer(interval, true);
				}
				if (intervalTimer.FixedTick()) {
						PlayFootsteps();
				}
		}

		void PlayFootsteps () {
				Instantiate(footStepsSound);
		}
}
