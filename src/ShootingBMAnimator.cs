/*
 * Extends BMAnimator by copying the shooter's Shooting and Wounded flags into animator bools every
 * physics step.
 */
using UnityEngine;

public class ShootingBMAnimator : BMAnimator {

	private PatrollingShootingEnemy shooter;

	public override void Start () {
		base.Start ();
		shooter = GetComponent<PatrollingShootingEnemy> ();
	}

	public override void FixedUpdate () {
		if (!animator) {
			// Without an animator the component removes itself, and the base update is never
			// reached.
			Destroy (this);
			return;
		}
		base.FixedUpdate ();
		animator.SetBool ("Shooting" , shooter.Shooting);
		animator.SetBool ("Wounded" , shooter.Wounded);
	}
}
