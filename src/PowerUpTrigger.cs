/*
 * Activates the subclass-assigned power-up when any 2D collider enters the trigger.
 */
using UnityEngine;

public abstract class PowerUpTrigger : MonoBehaviour {
	protected InfinitePowerUp powerUp;

	void OnTriggerEnter2D ( Collider2D other ) {
		powerUp.Activate();
	}
}
