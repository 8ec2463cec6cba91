/*
 * Adds the death animation trigger on top of the base Enemy death.
 */
using UnityEngine;

public class FatGarriza : Enemy {

	protected override void Die (float delay) {
		base.Die (delay);
		animator.SetTrigger ("Die");
	}
}
