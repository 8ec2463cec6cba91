/*
 * Moves a Rigidbody2D sideways with force along transform.right and a speed cap, brakes by scaling
 * velocity, and provides a MoveTowards that stops within stopDistance on x.
 */
using UnityEngine;

public class BobcatMover : MonoBehaviour 
{
	public float acceleration;
	public float maxSpeed;
	public float brakingScale;
	public float stopDistance = 1;

	public void MoveHorizontally(int direction)
	{
		GetComponent<Rigidbody2D>().AddForce(transform.right * direction * acceleration * Time.fixedDeltaTime);
		
		// The cap tests total speed, including vertical speed, then replaces the velocity with a
		// purely horizontal one.
		if (GetComponent<Rigidbody2D>().velocity.magnitude > maxSpeed)
		{
			GetComponent<Rigidbody2D>().velocity = transform.right * direction * maxSpeed;			
		}
	}
	
	public void ApplyBrakes()
	{
		// A brakingScale below 1 shrinks speed on every call; with 0.9, about 35% of the speed is
		// left after 10 physics steps.
		GetComponent<Rigidbody2D>().velocity *= brakingScale;		
	}

	public bool MoveTowards(Vector3 position)
	{
		if (Mathf.Abs(transform.position.x - position.x) <= stopDistance)
		{
			ApplyBrakes();
			return true;
		}

		int direction = position.x > transform.position.x ? 1 : -1;
		MoveHorizontally(direction);
		return false;
	}
}
