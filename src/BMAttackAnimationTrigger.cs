/*
 * Handles the moment this enemy catches the ninja. A grounded enemy turns toward the ninja, walks
 * at double top speed for one second and pulls the ninja's height to the eat point. An airborne
 * enemy hands the ninja to the eater and drags both the ninja and the main camera toward itself.
 * ActivateAnimation makes this choice once, and groundAttacking routes each later physics step.
 */
using UnityEngine;

public class BMAttackAnimationTrigger : EnemyAttackAnimationTrigger {

	public Transform ninjaEatPosition;

	private Mover mover;
	private float startSpeed;
	private static float ninjaMoveSpeed = 5f;
	private static float ninjaAirMoveSpeed = 15f;
	private static float eatStopWalkingThreshold = 0.5f;
	private static float eatWalkSpeed = 2f;
	private static float cameraAirFollowSpeed = 5f;
	private bool groundAttacking;

	void Start() {
		// Reads the parent's top speed once so that ResetWalkSpeed can restore it.
		mover = transform.parent.GetComponent<Mover>();
		if (mover)
			startSpeed = mover.walkMaxSpeed;
	}
	
	protected override void ActivateAnimation() {
		PatrollingEnemy enemy = transform.parent.GetComponent<PatrollingEnemy>();
		enemy.GetComponent<BMAnimator>().Attack();
		// Without a Mover, the air path is taken.
		if (mover && mover.Grounded) {
			GroundAttack(enemy);
		} else {
			AirAttack();
		}

		// Patrolling stops so it does not fight the scripted movement.
		enemy.enabled = false;
	}

	private void AirAttack() {
		ninjaEater.EatNinja();
	}
	
	private void GroundAttack(PatrollingEnemy patrollingEnemy) {
		groundAttacking = true;
		mover.Stop();
		// This multiplies, so a top speed of 3 becomes 6 for one second.
		mover.walkMaxSpeed *= eatWalkSpeed;
		Invoke("ResetWalkSpeed", 1f);
		
		float ninjaStartPositionSign = ninjaTransform.position.x - transform.position.x;
		// Flips only when the enemy faces away from the ninja, for example facing right (right.x >
		// 0) with the ninja to its left.
		if ((transform.right.x > 0f && ninjaStartPositionSign < 0f)
		    || (transform.right.x < 0f && ninjaStartPositionSign > 0f)) {
			patrollingEnemy.Flip();
		}
	}
	
	private void ResetWalkSpeed() {
		mover.walkMaxSpeed = startSpeed;
	}

	protected override void ActivationFixedUpdate() {
		if (groundAttacking) {
			HandleGroundAttacking();
		} else {
			HandleAirAttacking();
		}
	}

	private void HandleGroundAttacking() {
		float positionDiffX = ninjaTransform.position.x - transform.position.x;
		// Walks toward the ninja until within 0.5 units, then stops so it does not jitter over the
		// ninja.
		if (Mathf.Abs(positionDiffX) > eatStopWalkingThreshold) {
			float directionSign = positionDiffX >= 0f ? 1 : -1;
			mover.MoveHorizontally(directionSign);
		} else {
			mover.Stop();
		}
		Vector2 ninjateToEat = new Vector2(ninjaTransform.position.x, ninjaEatPosition.position.y);
		// Only the height is pulled. At a 0.02 s step the factor is 0.1, which closes a tenth of
		// the gap per step.
		ninjaTransform.position = Vector2.Lerp(ninjaTransform.position, ninjateToEat, ninjaMoveSpeed * Time.fixedDeltaTime);
	}

	private void HandleAirAttacking() {
		// At a 0.02 s step the ninja closes 30% of the gap per step, while the camera follows more
		// slowly at 10% and keeps its own z.
		ninjaTransform.position = Vector2.Lerp(ninjaTransform.position, ninjaEatPosition.position, ninjaAirMoveSpeed * Time.fixedDeltaTime);
		
		Vector3 mainCameraPosition = Camera.main.transform.position;
		Vector3 camToLookAt = new Vector3(transform.position.x, transform.position.y, mainCameraPosition.z);
		Camera.main.transform.position = Vector3.Lerp(mainCameraPosition, camToLookAt, cameraAirFollowSpeed * Time.fixedDeltaTime);
	}
}
