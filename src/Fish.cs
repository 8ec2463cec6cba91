/*
 * A pooled fish enemy that faces along its velocity. Once returnToWasteTime has passed since
 * waking, it may sink back into waste and return to the pool.
 */
using UnityEngine;

public class Fish : Enemy {

	public Transform particlePosition;
	[HideInInspector]
	public FishSpawner fishSpawner;
	public float returnToWasteTime = 1f;
	public float disappearInWaste = 0.5f;

	private bool goBackToWaste;
	private Ninja ninja;

	public bool GoingToDie {
		get { return Dying || ninja.AttackTarget == transform; }
	}

	public override void Start() {
		base.Start();
		ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
	}

	void FixedUpdate() {
		HandleRotation();
	}

	private void HandleRotation() {
		if (GetComponent<Rigidbody2D>().isKinematic) {
			return;
		}
		// Points the right axis along the velocity, then flips 180 degrees about x if that left
		// the fish upside down.
		transform.right = GetComponent<Rigidbody2D>().velocity;
		if (transform.up.y < 0f) {
			transform.Rotate(Vector3.right * 180f);
		}
	}

	public override void WakeUp() {
		base.WakeUp();
		goBackToWaste = false;
		CancelInvoke();
		Invoke("GoBackToWaste", returnToWasteTime);
		if (hitBox) {
			hitBox.SetActive(true);
		}
	}

	private void GoBackToWaste() {
		goBackToWaste = true;
	}

	public void EnterWaste() {
		if (!goBackToWaste || Dying) {
			return;
		}

		fishSpawner.FishWasteReaction(particlePosition.position);
		Invoke("ResetForPool", disappearInWaste);
		hitBox.SetActive(false);
	}

	protected override void Die(float delay) {
		// Cancels only on the first death, before the base schedules its own calls. On a repeat
		// call the base returns early without rescheduling, so cancelling then would drop the
		// pending Disable.
		if (!Dying) {
			CancelInvoke();
		}
		base.Die(delay);
	}

	public override void GetAttacked() {
		base.GetAttacked();
		animator.SetTrigger("Die");
	}
}
