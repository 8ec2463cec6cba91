/*
 * Forces the Rigidbody2D's angular velocity to a fixed value on every physics step.
 */
using UnityEngine;

public class AngularVelocity : MonoBehaviour {
	
	public float angularVelocity;
	
	void FixedUpdate () {
		GetComponent<Rigidbody2D>().angularVelocity = angularVelocity;
	}
}
