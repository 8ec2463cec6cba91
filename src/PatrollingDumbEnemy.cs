/*
 * Walks forward while grounded, not hurting and not held by the stopper, with none of the base
 * class's ledge or wall probes, so it never turns by itself.
 */
using UnityEngine;

public class PatrollingDumbEnemy : PatrollingEnemy {

	protected override void FixedUpdate () {
		if (!mover.Grounded) {
			return;
		}
		if (Hurting) {
			return;
		}
		if (stopper && stopper.dontWalk) {
			mover.Stop ();
			return;
		}
		mover.MoveHorizontally (transform.right.x);
	}
}
