/*
 * Gives each fish that enters this trigger a one-off impulse of force. The signal methods switch
 * the trigger collider on and off, and DisableWithDelay switches it off after disableDelay
 * seconds.
 */
using UnityEngine;

public class FishPusher : MonoBehaviour {

	public Vector2 force;
	public float disableDelay = 0.5f;

	private void OnTriggerEnter2D(Collider2D other) {
		Fish fish = other.GetComponent<Fish>();
		if (fish) {
			Helpers.AddImpulseForce(fish.GetComponent<Rigidbody2D>(), force);
		}
	}

	[Signal]
	private void Disable() {
		GetComponent<Collider2D>().enabled = false;
	}

	[Signal]
	private void Activate() {
		GetComponent<Collider2D>().enabled = true;
	}

	[Signal]
	private void DisableWithDelay() {
		Invoke("Disable", disableDelay);
	}
}
