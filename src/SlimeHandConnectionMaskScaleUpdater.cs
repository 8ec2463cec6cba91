/*
 * Keeps the mask's x scale at 0.255 times the arm's x scale every physics step, leaving y and z
 * unchanged.
 */
using UnityEngine;

public class SlimeHandConnectionMaskScaleUpdater : MonoBehaviour {

	public Transform arm;

	void FixedUpdate () {
		transform.localScale = new  Vector3 (arm.localScale.x * 0.255f, transform.localScale.y, transform.localScale.z);
	}
}
