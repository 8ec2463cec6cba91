/*
 * Spins a wheel about its z axis in proportion to the horizontal velocity of the rigidbody at the
 * top of its hierarchy. The spin direction follows the sign of that velocity.
 */
using UnityEngine;
using System.Collections;

public class BobcatWheelRotator : MonoBehaviour{
	public float rotationSpeed;
	private static float velocityFactor = 0.3f;
	private Rigidbody2D targetRigidbody;

	void Start(){
		targetRigidbody = Helpers.HighestParent(transform).GetComponent<Rigidbody2D>();
	}

	void FixedUpdate(){
		transform.Rotate(rotationSpeed * targetRigidbody.velocity.x * Vector3.forward * velocityFactor * Time.fixedDeltaTime);
	}
}
