/*
 * Any collider with a SlimeHand that enters this trigger gets its fist animation started.
 */
using UnityEngine;

public class SlimeHandFistTrigger : MonoBehaviour {

	void OnTriggerEnter2D (Collider2D other) {
		SlimeHand slimeHand = other.GetComponent<SlimeHand> ();
		if (slimeHand) {
			slimeHand.TriggerFistAnimation();
		}
	}
}
