/*
 * Moves a target vertically by a curve's value from where it stood at activation, and switches
 * itself off when the curve ends.
 */
using UnityEngine;

public class HitEffectPositionOffsetter : MonoBehaviour {

	public CurveTicker offsetMotion;

	private Transform target;
	private Vector3 startPosition;

	public void Activate(Transform newTarget) {
		target = newTarget;
		offsetMotion.ResetMotion();
		startPosition = target.position;
		enabled = true;
	}

	void FixedUpdate() {
		target.position = startPosition + offsetMotion.Value * Vector3.up;
		offsetMotion.Tick();
		if (offsetMotion.Off) {
			enabled = false;
		}
	}
}
