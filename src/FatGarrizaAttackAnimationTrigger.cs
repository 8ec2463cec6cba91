/*
 * Starts the eating attack by disabling the FatGarriza component and firing its Attack trigger.
 * Then, every physics step, it eases the ninja's position and rotation toward the eat position.
 */
using UnityEngine;

public class FatGarrizaAttackAnimationTrigger : EnemyAttackAnimationTrigger {

	public FatGarriza fatGarriza;
	public Transform ninjaEatPosition;
	public float ninjaRotationSpeed = 3f;

	private static float moveToNinjaSpeed = 7f;

	protected override void ActivateAnimation () {
		// FatGarriza's own updates stop while the attack animation plays.
		fatGarriza.enabled = false;
		fatGarriza.animator.SetTrigger ("Attack");
	}

	protected override void ActivationFixedUpdate () {
		// The factor 7 × fixed step (0.14 at a 0.02 s step) closes about 14% of the remaining gap
		// each step, so the ninja slows as it arrives.
		ninjaTransform.position = Vector2.Lerp (ninjaTransform.position, ninjaEatPosition.position, moveToNinjaSpeed * Time.fixedDeltaTime);
		ninjaTransform.rotation = Quaternion.Lerp (ninjaTransform.rotation, ninjaEatPosition.rotation, Time.fixedDeltaTime * ninjaRotationSpeed);
	}
}
