/*
 * At Start, sets the HingeJoint's break force to a tiny value and then to infinity, and logs the
 * force whenever the joint breaks.
 */
using UnityEngine;

public class JointBreak : MonoBehaviour {

	void Start() {
		GetComponent<HingeJoint>().breakForce = 0.0001f;
		GetComponent<HingeJoint>().breakForce = Mathf.Infinity;
	}

	void OnJointBreak(float breakForce) {
		Debug.Log("A joint has just been broken!, force: " + breakForce);
	}
}
