/*
 * A BMAnimator whose intro end also zeroes the body's velocity and freezes it as kinematic.
 */
using UnityEngine;

public class DumbBMAnimator : BMAnimator {
	protected override void ReturnModelRotation () {
		base.ReturnModelRotation();
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		GetComponent<Rigidbody2D>().isKinematic = true;
	}
}
