/*
 * Plays move start and stop sounds for a sliding box, plus impact sounds. FixedUpdate starts the
 * move sound when the box is grounded and its horizontal speed reaches the threshold, and stops it
 * when either condition fails. It also stores velocity for the next collision. A contact count
 * tracks grounding: leaving the last contact ungrounds the box only after ungroundTime, and a new
 * contact cancels that.
 */
using UnityEngine;

public class MovableBoxSounds : MonoBehaviour {
		public string moveSoundStart;
		public string moveSoundStop;
		public string smallCollisionSound;
		public string bigCollisionSound;
		public float smallCollisionSpeed = 3;
		public float bigCollisionSpeed = 5;
		public float moveSpeedStartThreshold = 0.1f;
		public float ungroundTime = 0.3f;
		private Vector2 oldVelocity;
		private int collisions;
		private bool soundPlaying;
		private bool grounded;

		public float HorizontalSpeed {
				get {
						return Mathf.Abs(GetComponent<Rigidbody2D>().velocity.x);
				}
		}

		void FixedUpdate () {
				if (!soundPlaying) {
						if (grounded && HorizontalSpeed >= moveSpeedStartThreshold) {
								SoundManager.PlayParentedSound(moveSoundStart, gameObject);
								soundPlaying = true;
						}
				}
				else {
						if (!grounded || HorizontalSpeed < moveSpeedStartThreshold) {
								SoundManager.PlayParentedSound(moveSoundStop, gameObject);
								soundPlaying = false;
						}
				}
				oldVelocity = GetComponent<Rigidbody2D>().velocity;
		}

		void OnCollisionEnter2D ( Collision2D collision ) {
				collisions++;
				if (collisions > 0) {
						CancelInvoke();
						grounded = true;
				}
				// Impact speed is the velocity stored in the last FixedUpdate. With thresholds 3
				// and 5, a speed of 4 plays the small sound and 2 plays nothing.
				if (oldVelocity.magnitude >= bigCollisionSpeed) {
						SoundManager.PlayParentedSound(bigCollisionSound, gameObject);
				}
				else if (oldVelocity.magnitude >= smallCollisionSpeed) {
						SoundManager.PlayParentedSound(smallCollisionSound, gameObject);
				}
		}

		void OnCollisionExit2D ( Collision2D collision ) {
				collisions--;
				if (collisions < 1) {
						Invoke("DisableGrounding", ungroundTime);
				}
		}

		void DisableGrounding () {
				grounded = false;
		}
}
