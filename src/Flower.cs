/*
 * A flower enemy that repeats its Shoot animation while the ninja is within shootDistance, and
 * stops when the ninja leaves or attacks it. Being targeted switches it to idle, and being
 * attacked ends the loop until WakeUp. A pool or checkpoint reset unparents it and restores its
 * original scale.
 */
using UnityEngine;

public class Flower : Enemy, ResettableForCheckpoint {
	
	public Transform normalAttackTarget;
	public Transform upsideDownAttackTarget;
	public FlowerEnemyAttackAnimationTrigger eatTrigger;
	public Transform neck;
	public IntroScale introScale;
	public float shootInterval;
	public float shootDistance;

	private Ninja ninja;
	private bool wasPlayerInRange;
	private Vector3 localScale;
	private bool attacked;
	
	private bool playDeathSound = true;

	void Awake() {
		// Cached in Awake so ResetForPool can restore the original scale.
		localScale = transform.localScale;
	}

	public override void Start() {
		base.Start();
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player) {
			ninja = player.GetComponent<Ninja>();
		}
	}

	public void TryToShoot() {
		Invoke("OneTimeShoot", 0.4f);
	}

	void FixedUpdate() {
		if (!ninja) {
			return;
		}
		if (ninja.AttackTarget == transform) {
			animator.SetTrigger("Idle");
			return;
		}
		
		// Shooting starts only on the step the ninja enters range, so the loop is never scheduled
		// twice.
		if (Vector3.Distance(transform.position, ninja.transform.position) > shootDistance) {
			if (wasPlayerInRange) {
				CancelInvoke("Shoot");
			}
			wasPlayerInRange = false;
		} else if (!wasPlayerInRange) {
			wasPlayerInRange = true;
			Shoot();
		}
	}

	private void OneTimeShoot() {
		animator.SetTrigger("Shoot");
	}

	private void Shoot() {
		if (attacked) {
			return;
		}
		animator.SetTrigger("Shoot");
		// Reschedules itself every shootInterval seconds until cancelled or attacked.
		Invoke("Shoot", shootInterval);
	}

	protected override void Die(float delay) {
		base.Die(delay);
		animator.SetBool("Dying", true);
		CancelInvoke("Shoot");
		// A delayed death skips the death sound in Disable.
		if (delay > 0f) {
			playDeathSound = false;
		}
	}

	public override void WakeUp() {
		base.WakeUp();
		animator.SetTrigger("Idle");
		introScale.Reset();
		wasPlayerInRange = false;
		eatTrigger.ninjaEatYMotion.ResetMotion();
		animator.SetBool("Dying", false);
		// Kept kinematic after the base WakeUp clears it.
		GetComponent<Rigidbody2D>().isKinematic = true;
		playDeathSound = true;
		attacked = false;
	}

	protected override void Disable() {
		if (playDeathSound) {
			SoundManager.PlayParentedSound(deathSound, gameObject);
		}
		GrantSpirits();
		healthState = HealthState.dead;
		gameObject.SetActive(false);
	}

	public void LateWakeUp() {
		if (upsideDownAttackTarget) {
			// An upright flower (up.y > 0) uses the normal target; otherwise it uses the
			// upside-down one.
			alternateAttackTarget = transform.up.y > 0f ? normalAttackTarget : upsideDownAttackTarget;
		}
	}

	public override void ResetForPool() {
		base.ResetForPool();
		transform.parent = null;
		transform.localScale = localScale;
	}

	public override void GetAttacked() {
		// The base is not called, so health state, colliders and physics are left as they are.
		attacked = true;
		CancelInvoke("Shoot");
		animator.SetBool("Dying", true);
	}

	public void ResetForCheckpoint() {
		ResetForPool();
	}
}
