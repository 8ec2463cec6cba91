/*
 * Starts the attack by fisting the SlimeHand, and sets splitNinja in Start so the eaten ninja is
 * split. Each physics step it eases the ninja's position and rotation toward the eat position,
 * about 14% of the gap per step at a 0.02 s step.
 */
using UnityEngine;

public class SlimeHandAttackAnimationTrigger : EnemyAttackAnimationTrigger {

	public SlimeHand slimeHand;
	public Transform ninjaEatPosition;
	public float ninjaRotationSpeed = 3f;

	private static float moveToNinjaSpeed = 7f;
	private static float cameraSpeed = 4f;

	private void Start () {
		splitNinja = true;
	}

	protected override void ActivateAnimation () {
		slimeHand.Attack ();
	}
	protected override void ActivationFixedUpdate () {
		ninjaTransform.position = Vector2.Lerp (ninjaTransform.position, ninjaEatPosition.position, moveToNinjaSpeed * Time.fixedDeltaTime);
		ninjaTransform.rotation = Quaternion.Lerp (ninjaTransform.rotation, ninjaEatPosition.rotation, ninjaRotationSpeed * Time.fixedDeltaTime);
	}
}
