/*
 * Drives this enemy's Animator from its Enemy health state and Mover grounding on each physics
 * step. It also runs an intro phase that ends on the first grounded step or the first collision,
 * and Reset restarts that intro.
 */
using UnityEngine;

public class BMAnimator : MonoBehaviour {

	public Animator animator;
	public RotateBottomToVelocity rotator;
	public bool useIntroAnimation = true;
	private Enemy enemy;
	private Mover mover;
	private static float collisionBounceForce = 250f;

	public virtual void Start() {
		enemy = GetComponent<Enemy>();
		mover = GetComponent<Mover>();
		// Without an intro, the spawn trigger fires straight away.
		if (!useIntroAnimation) {
			animator.SetTrigger("Pipe Spawned");
		}
	}
	
	public virtual void FixedUpdate() {
		// This is cleared every step, so the flag that Reset sets lasts only until the next
		// physics step.
		animator.SetBool("Resetting", false);
		// Dying is only ever set true here, and Reset does not clear it.
		if (enemy.Dying || enemy.StateOfHealth == Enemy.HealthState.beingAttacked) {
			animator.SetBool("Dying", true);
		}
		animator.SetBool("Grounded", mover.Grounded);
		animator.SetBool("Hurting", enemy.Hurting);

		// The first grounded step ends the intro, so this runs once per intro.
		if (useIntroAnimation && mover.Grounded) {
			ReturnModelRotation();
		}
	}

	protected virtual void ReturnModelRotation() {
		useIntroAnimation = false;
		if (rotator) {
			rotator.ReturnRotation();
		}
	}

	void OnCollisionEnter2D(Collision2D collision) {
		if (!useIntroAnimation) {
			return;
		}
		
		// Pushes away from the first contact point: a contact to the left of the centre gives an
		// impulse of 250 pointing right.
		Vector3 point = new Vector3(collision.contacts[0].point.x, collision.contacts[0].point.y);
		Vector3 normal = (transform.position - point).normalized;
		Helpers.AddImpulseForce(GetComponent<Rigidbody2D>(), normal * collisionBounceForce);
		
		ReturnModelRotation();
	}

	public void Attack() {
		animator.SetTrigger("Attack");
	}

	public void Reset() {
		useIntroAnimation = true;
		// Drops a queued Attack so it does not play after the reset.
		animator.ResetTrigger("Attack");
		animator.SetBool("Resetting", true);
	}
}
