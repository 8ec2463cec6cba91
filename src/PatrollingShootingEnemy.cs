/*
 * Patrolling enemy that casts a sight ray from sightPosition for the player. While the player is
 * seen or forceShooting is set, it leaves patrolling to a repeating fire timer. Otherwise it
 * patrols through the base class and lets the timer run out. ShootingBMAnimator reads Shooting and
 * Wounded to drive the animator.
 */
using UnityEngine;

public class PatrollingShootingEnemy : PatrollingEnemy {

	public LayerMask playerLayer;
	public float sightRange;
	public float fireInterval;
	public Transform projectilePrefab;
	public Transform firePosition;
	public Transform sightPosition;
	public FactoryBMHurtEffect hurtEffect;
	
	private Timer fireCoolDown;
	private bool shooting;
	public bool forceShooting;

	public bool Wounded {
		get {	
			// True as soon as current HP falls below the maximum.
			return currentHp < hp;
		}
	}

	public bool Shooting {
		get {
			return shooting;
		}
	}
	
	protected override void FixedUpdate () {
		if (!mover.Grounded) {
			return;
		}

		Debug.DrawLine(sightPosition.position, sightPosition.position + sightPosition.right * sightRange, Color.cyan);
		RaycastHit2D hit = Physics2D.Raycast (sightPosition.position, sightPosition.right, sightRange, playerLayer);
		if (forceShooting || hit) {
			HandleFiring ();
		} else {
			HandlePatrolling ();
		}
	}

	void HandleFiring () {
		// The first step with the player in sight only creates the repeating timer, so the first
		// shot comes one fireInterval later.
		if (fireCoolDown == null) {
			fireCoolDown = new Timer (fireInterval, true);
			return;
		}
		if (fireCoolDown.FixedTick ()) {
			// Shooting stays true until sight is lost, and the mover is stopped on each timer
			// tick.
			shooting = true;
			mover.Stop ();
		}
	}

	void HandlePatrolling () {
		shooting = false;
		// After sight is lost the old timer keeps ticking and is dropped when it fires. A sighting
		// before then resumes it, and a later one starts a full new delay.
		if (fireCoolDown != null && fireCoolDown.FixedTick ()) {
			fireCoolDown = null;
		}
		base.FixedUpdate ();
	}

	public override void ResetForPool () {
		base.ResetForPool ();
	}
}
