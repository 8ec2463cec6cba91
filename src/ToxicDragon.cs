/*
 * Drives a dragon through lurk and attack modes. Lurk moves its parent to a lurk spot, freezes the
 * body and restarts a curve. Each FixedUpdate then slides the parent along its right axis by the
 * curve value until the curve ends. Attack then launches the body and schedules a roar. Entering
 * water during an attack cancels pending invokes and plays a splash. Nothing moves while the ninja
 * is dead.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToxicDragon : MonoBehaviour
{
	public string attackSound;
	public string enterWaterSound;
	public string roarSound;
	public string lurkSound;
	
	public float jumpForce = 750;
	
	public enum Mode
	{
		Idle,
		Lurk,
		Attack
	}
	
	public Mode CurrentMode
	{
		get
		{
			return mode;
		}
	}
	
	public float minRoarTime;
	public float maxRoarTime;
	public CurveTicker lurkMotion;
	
	public LerpRotationToVelocity headRotator;
	public LocalPositionResetter localPositionResetter;
	public float additionalYJump;
	
	public Pooler attackSplashPooler;
	public Pooler returnToWasteSplashPooler;
	
	Vector3 lurkStartPosition;
	
	public Ninja ninja;
	Mode mode;
	
	void Awake()
	{
		// Needs an object tagged Player with a Ninja component to exist at Awake.
		ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
	}
	
	void FixedUpdate()
	{
		if (ninja.Dead)
			return;
	
		if (mode ==  Mode.Lurk)
		{
			HandleLurk();
		}
	}
	
	void HandleLurk()
	{
		// The offset is measured from lurkStartPosition on every step rather than accumulated, and
		// it is read before Tick, so the first step uses the curve's starting value.
		Vector3 lurkOffset = transform.right * lurkMotion.Value;
		
		transform.parent.position = lurkStartPosition + lurkOffset;
		
		lurkMotion.Tick();
		
		if (lurkMotion.Off)
			Attack();
	}
	
	public void Lurk(Transform lurkSpot, bool flipHead = false)
	{
		if (ninja.Dead)
			return;
		SoundManager.PlayParentedSound(lurkSound, gameObject);
		mode = Mode.Lurk;
		
		lurkMotion.ResetMotion();
		
		// Zeroes the velocity and makes the body kinematic, so physics does not move it away from
		// the lurk spot.
		Stop();
		
		localPositionResetter.ResetLocals();
		
		headRotator.enabled = false;
		// The head rotator stays off while lurking; Attack turns it back on.
		headRotator.flip = flipHead;
				
		transform.parent.position = lurkSpot.position;
		transform.parent.rotation = lurkSpot.rotation;
		transform.rotation = lurkSpot.rotation;
		lurkStartPosition = transform.parent.position;
	}
	
	void Attack()
	{
		SoundManager.PlayParentedSound(attackSound, gameObject);
		headRotator.enabled = true;
		mode =  Mode.Attack;
		GetComponent<Rigidbody2D>().isKinematic = false;
		// Example: facing right with jumpForce 750 and additionalYJump 100, the impulse is (750,
		// 100).
		Helpers.AddImpulseForce(GetComponent<Rigidbody2D>(), new Vector2(transform.right.x, transform.right.y) * jumpForce + Vector2.up * additionalYJump);
		attackSplashPooler.SpawnFromPool();
		
		float randomRoar = Random.Range(minRoarTime, maxRoarTime);
		Invoke("PlayRoarSound", randomRoar);
	}
	
	void PlayRoarSound()
	{
		SoundManager.PlaySound(roarSound);
	}
	
	public void Stop()
	{
		GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		GetComponent<Rigidbody2D>().isKinematic = true;
	}
	
	public void EnterWaterSplash()
	{
		// Only runs during an attack; CancelInvoke drops the roar if it has not played yet.
		if (mode != Mode.Attack)
			return;
		CancelInvoke();
		returnToWasteSplashPooler.SpawnFromPool();
		SoundManager.PlayParentedSound(enterWaterSound, gameObject);
	}
	
	public void Pain()
	{
		GetComponent<ToxicDragonAnimations>().Pain();
	}
}
