/*
 * Turns the object's right axis along its own Rigidbody2D velocity each physics step.
 */
using UnityEngine;

public class RotateToVelocity : MonoBehaviour
{
	void FixedUpdate ()
	{
        transform.right = GetComponent<Rigidbody2D>().velocity;
	}
}
