/*
 * Smooths the base Mover's horizontal movement and brakes gradually instead of stopping at once.
 * Ground and air moves blend from the previous velocity toward the base result at
 * walkSpeedLerpSpeed per second, and air moves change only x. A zero direction or a Stop call sets
 * stop. Each physics step while stop is set, velocity is multiplied by breakMultiplier before the
 * base FixedUpdate runs: the whole vector on the ground, only x in the air.
 */
using UnityEngine;

public class NinjaMover : Mover
{
	public bool stop;
	public float walkSpeedLerpSpeed = 1f;
	public float walkAnimationMinSpeed = 0.5f;
	public float breakMultiplier = 0.95f;
	
	public override void MoveHorizontally(float direction)
	{
		if(direction == 0f)
		{
			stop = true;
			return;
		}
		
		base.MoveHorizontally(direction);
		stop = false;
	}
	
	protected override void MoveHorizontallyOnGround(float direction)
	{
		Vector2 v = GetComponent<Rigidbody2D>().velocity;
		base.MoveHorizontallyOnGround(direction);
		GetComponent<Rigidbody2D>().velocity = Vector2.Lerp(v, GetComponent<Rigidbody2D>().velocity, walkSpeedLerpSpeed * Time.fixedDeltaTime);
	}
	
	protected override void MoveHorizontallyOnAir(float direction)
	{
		Vector2 v = GetComponent<Rigidbody2D>().velocity;
		base.MoveHorizontallyOnAir(direction);
		
		float newX = Mathf.Lerp(v.x, GetComponent<Rigidbody2D>().velocity.x, walkSpeedLerpSpeed * Time.fixedDeltaTime);
		GetComponent<Rigidbody2D>().velocity = new Vector2(newX, GetComponent<Rigidbody2D>().velocity.y);
	}
	
	public override void Stop()
	{
		Vector2 v = GetComponent<Rigidbody2D>().velocity;
		base.Stop();
		// Restores the velocity from before base.Stop, so the braking in FixedUpdate slows the
		// character down gradually.
		GetComponent<Rigidbody2D>().velocity = v;
		stop = true;
	}
	
	protected override void FixedUpdate()
	{
		if(stop)
		{
			if(WalkingOnGround)
			{
				HandleGroundBreaking();
			}
			else
			{
				HandleAirBreaking();
			}
		}
		base.FixedUpdate();
	}
	
	private void HandleGroundBreaking()
	{
		GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity * breakMultiplier;
	}
	
	private void HandleAirBreaking()
	{
		GetComponent<Rigidbody2D>().velocity = new Vector2(GetComponent<Rigidbody2D>().velocity.x * breakMultiplier, GetComponent<Rigidbody2D>().velocity.y);
	}
	
	public override bool MovingHorizontally
	{
		get
		{
			if(stop == false && Grounded)
				return true;
			
			return !MovingFreely && Grounded && GetComponent<Rigidbody2D>().velocity.magnitude > walkAnimationMinSpeed;
		}
	}
}
