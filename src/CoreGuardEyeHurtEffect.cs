/*
 * On each hurt, splits the next piece set, makes the guard prepare shooting and disables this
 * collider.
 */
using UnityEngine;

public class CoreGuardEyeHurtEffect : EnemyHurtEffect {
	public CoreGuard coreGuard;
	public SplitToPieces[] splitToPieceses;

	private int index;

	public override void HurtEffect() {
		splitToPieceses[index].Activate(0);
		index++;
		coreGuard.PrepareShooting();
		GetComponent<Collider2D>().enabled = false;
	}
}
