/*
 * Smooths walking: the ground and air overrides let the base Mover compute a velocity, keep it as
 * the wanted walk direction and undo it. A signed speed is then eased toward walkMaxSpeed. Only
 * the walk part of the body's velocity, tracked in previousWalkVelocity, is swapped out each call,
 * so other velocity stays. After Stop, FixedUpdate eases the speed to zero along the last walk
 * direction.
 */
using UnityEngine;

public class NinjaMoverAlpha : Mover {
	
	public float acceleration = 1f;
	float speed;
	Vector2 previousWalkVelocity;
	Vector2 wantedWalkVelocity;
	
	/// <summary>
	/// Starts true, so the body eases to rest until the first nonzero move.
	/// </summary>
	bool stop = true;
	
	protected override void FixedUpdate () {
		
		base.FixedUpdate ();
		
		if (stop) {
			// Each step keeps (1 - acceleration*fixedDeltaTime) of the speed; with acceleration 1
			// and a 0.02 s step, speed 10 becomes 9.8.
			speed = Mathf.Lerp (speed, 0f, acceleration * Time.fixedDeltaTime);
			
			Vector2 newWalkVelocity = previousWalkVelocity.normalized * Mathf.Abs(speed);
			
			// Removing the old walk vector and adding the new one replaces only the walk part;
			// velocity (3, -2) with old walk (3, 0) and new walk (1.5, 0) becomes (1.5, -2).
			GetComponent<Rigidbody2D>().velocity -= previousWalkVelocity;
			GetComponent<Rigidbody2D>().velocity += newWalkVelocity;
			previousWalkVelocity = newWalkVelocity;
		}
	}
	
	public override void MoveHorizontally (float direction)
	{
		if (direction == 0) return;
		
		stop = false;
		
		base.MoveHorizontally (direction);
		
		wantedWalkVelocity = wantedWalkVelocity.normalized;
		
		// Speed is signed by direction, but the wanted vector is turned to point right below (its
		// slope kept), so the sign of speed alone sets the facing.
		speed = Mathf.Lerp (speed, walkMaxSpeed * direction, acceleration * Time.fixedDeltaTime);
		
		Vector2 newWalkVelocity = new Vector2(Mathf.Abs(wantedWalkVelocity.x), wantedWalkVelocity.y * Mathf.Sign(wantedWalkVelocity.x)) * speed;
		
		GetComponent<Rigidbody2D>().velocity -= previousWalkVelocity;
		GetComponent<Rigidbody2D>().velocity += newWalkVelocity;
		previousWalkVelocity = newWalkVelocity;
	}
	
	protected override void MoveHorizontallyOnGround (float direction)	
	{
		Vector3 previousVelocity = GetComponent<Rigidbody2D>().velocity;
		
		base.MoveHorizontallyOnGround (direction);
		
		wantedWalkVelocity = GetComponent<Rigidbody2D>().velocity;
		
		GetComponent<Rigidbody2D>().velocity = previousVelocity;
	}
	
	protected override void MoveHorizontallyOnAir (float direction)	
	{
		Vector3 previousVelocity = GetComponent<Rigidbody2D>().velocity;
		
		base.MoveHorizontallyOnAir (direction);
		
		wantedWalkVelocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x, 0f);
		
		GetComponent<Rigidbody2D>().velocity = previousVelocity;
	}
	
	public override void Stop ()
	{
		Vector2 wantedVelocity = GetComponent<Rigidbody2D>().velocity;
		
		base.Stop ();
		
		// Keeps the current velocity rather than the base's stop result, leaving FixedUpdate to
		// ease the walk down.
		GetComponent<Rigidbody2D>().velocity = wantedVelocity;
		
		stop = true;
	}
}
