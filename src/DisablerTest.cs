/*
 * Forces this body to be kinematic on every physics step, overriding anything that clears it.
 */
using UnityEngine;

public class DisablerTest : MonoBehaviour {

	void FixedUpdate() {
		GetComponent<Rigidbody2D>().isKinematic = true;
	}
}
