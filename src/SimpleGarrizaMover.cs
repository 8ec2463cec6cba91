/*
 * Cut-down Mover in which awake setup, moving platforms, extra forces, non-free movement and
 * stopping do nothing, and the surface direction is always left. Ground walking shifts the
 * transform along world x by direction × walkMaxSpeed per fixed step. Air movement uses the base
 * logic only for a non-kinematic body.
 */
using UnityEngine;

public class SimpleGarrizaMover : Mover {

	protected override void Awake () {

	}
	protected override void CalculateSurfaceDirection () {
		surfaceDirection = Vector3.left;
	}
	protected override void HandleMovingPlatform () {

	}
	protected override void HandleAdditionalForces () {

	}
	protected override void HandleNonFreeMoving () {

	}
	protected override void MoveHorizontallyOnGround (float direction) {
		// E.g. direction 1, walkMaxSpeed 2 and a 0.02 s step move 0.04 units right per step,
		// whatever the slope.
		transform.position += direction * Time.fixedDeltaTime * Vector3.right * walkMaxSpeed;
	}
	protected override void MoveHorizontallyOnAir (float direction) {
		if (GetComponent<Rigidbody2D> ().isKinematic) {
			return;
		}
		base.MoveHorizontallyOnAir (direction);
	}
	public override void Stop () {

	}
}
