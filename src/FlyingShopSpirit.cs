/*
 * Pooled spirit that moves in three phases driven by FixedUpdate. It first flies off in the given
 * direction while its speed decays, then homes on the target while accelerating up to maxSpeed.
 * Within idleThreshold it hides its model, plays the collect sound and shrinks its trail until
 * ResetForPool runs after trailDelay. GiveDirection supplies the direction and target, and WakeUp
 * restores speed, state and trail for reuse.
 */
using UnityEngine;

public class FlyingShopSpirit : Poolable
{

	public enum State
	{
		flyAway,
		flyToNinja,
		trailDelay
	}


	public GameObject model;
	public TrailRenderer trailRenderer;
	public string collectSound;
	public float startSpeed;
	public float deacceleration;
	public float acceleration;
	public float maxSpeed;
	public float chaseNinjaThreshold;
	public float idleThreshold;
	public float trailDelay;
	public float trailDiminishFactor;
	private Vector3 randomDirection;
	/// <summary>
	/// Trail settings captured on the first wake-up, so that later wake-ups can undo the shrinking.
	/// </summary>
	private float? trailStartWidth = null;
	private float? trailEndWidth = null;
	private float? trailStartTime = null;
	protected float speed;
	protected State state;
	protected Transform target;
	public int trailLayer = 10;

	private void Awake ()
	{
		trailRenderer.sortingOrder = trailLayer;
	}

	private void FixedUpdate ()
	{
		switch (state) {
		case State.flyAway:
			HandleFlyAway ();
			break;
		case State.flyToNinja:
			HandleFlyToNinja ();
			break;
		case State.trailDelay:
			HandleTrailDelay ();
			break;
		default:
			break;				
		}


	}

	private void Move (Vector3 moveDirection)
	{
		transform.Translate (moveDirection * speed * Time.fixedDeltaTime);
	}

	protected virtual void HandleFlyAway ()
	{
		Move (randomDirection);
		// deacceleration is applied as a multiplier on each step, so values below 1 slow the
		// spirit; for example, a speed of 10 with a factor of 0.9 becomes 9 and then 8.1.
		speed *= deacceleration;

		if (speed <= chaseNinjaThreshold) {
			state = State.flyToNinja;
		}

	}

	protected virtual void HandleFlyToNinja ()
	{
		// Returns the spirit to the pool when the target no longer exists.
		if (!target) {
			ResetForPool ();
			return;
		}

		Vector3 moveDirection = (target.transform.position - transform.position).normalized;
		Move (moveDirection);
		// Acceleration multiplies the speed, and the result is clamped to maxSpeed.
		if (speed < maxSpeed) {
			speed *= acceleration;
			if (speed > maxSpeed) {
				speed = maxSpeed;
			}
		}

		if (Helpers.XYDistance (transform.position, target.transform.position) <= idleThreshold) {
			EnterNinja ();
		}
	}

	protected virtual void EnterNinja ()
	{
		state = State.trailDelay;
		Invoke ("ResetForPool", trailDelay);
		model.SetActive (false);
		HandleSound ();
	}

	protected virtual void HandleSound ()
	{
		SoundManager.PlayParentedSound (collectSound, gameObject);
	}

	protected virtual void Disappear ()
	{
		ResetForPool ();
	}

	private void HandleTrailDelay ()
	{
		// Keeps following the target, while there is one, as the trail fades.
		if (target) {
			Vector3 moveDirection = (target.transform.position - transform.position).normalized;
			Move (moveDirection);
		}
		SmallenTrail ();
	}

	private void SmallenTrail ()
	{
		
		// Both widths shrink by trailDiminishFactor per second; once the start width reaches zero,
		// the trail time is cleared as well.
		trailRenderer.startWidth -= trailDiminishFactor * Time.fixedDeltaTime;
		trailRenderer.endWidth -= trailDiminishFactor * Time.fixedDeltaTime;
		if (trailRenderer.startWidth <= 0) {
			trailRenderer.startWidth = 0;
			trailRenderer.time = 0;
		}
		if (trailRenderer.endWidth <= 0) {
			trailRenderer.endWidth = 0;
		}
	}

	public override void WakeUp ()
	{
		base.WakeUp ();
		// Cancels any pending ResetForPool left from the previous use.
		CancelInvoke ();
		state = State.flyAway;
		speed = startSpeed;
		model.SetActive (true);
		if (trailRenderer) {
			if (!trailStartWidth.HasValue) {
				trailStartWidth = trailRenderer.startWidth;
				trailEndWidth = trailRenderer.endWidth;
				trailStartTime = trailRenderer.time;
			} else {
				trailRenderer.startWidth = trailStartWidth.Value;
				trailRenderer.endWidth = trailEndWidth.Value;
				trailRenderer.time = trailStartTime.Value;
			}
		}
	}

	public void GiveDirection (Vector3 direction, Transform newTarget)
	{
		target = newTarget;
		randomDirection = direction;
	}


}
