/*
 * Runs the flower's eat sequence. It stops the flower, then on each step slides the ninja
 * horizontally toward the eat point. While the curve runs, it also lifts the ninja from its start
 * height toward the neck and spins it.
 */
using UnityEngine;

public class FlowerEnemyAttackAnimationTrigger : EnemyAttackAnimationTrigger {

	public Transform ninjaEatPosition;
	public float ninjaMoveSpeed;
	public float ninjaRotationSpeed;
	public CurveTicker ninjaEatYMotion;

	private Flower flower;
	private float yDiff;
	private float ninjaStartY;

	protected override void ActivateAnimation() {
		flower = transform.parent.GetComponent<Flower>();
		flower.animator.SetTrigger("Eat");
		flower.enabled = false;
		// This gap is positive only when the ninja starts below the neck; otherwise no lift
		// happens.
		yDiff = flower.neck.position.y - ninjaTransform.position.y;
		ninjaStartY = ninjaTransform.position.y;
		flower.neck.localEulerAngles = new Vector3(0f, 0f, 270f);
	}

	protected override void ActivationFixedUpdate() {
		if (!ninjaEatYMotion.Off && yDiff > 0f) {
			HandleNinjaYMotion();
		}
		Vector3 replacedPosition = Vector2.Lerp(ninjaTransform.position, ninjaEatPosition.position, ninjaMoveSpeed * Time.fixedDeltaTime);
		ninjaTransform.position = new Vector3(replacedPosition.x, ninjaTransform.position.y, ninjaTransform.position.z);
	}

	private void HandleNinjaYMotion() {
		// With a start height of 0, a neck at 3 and a curve value of 0.5, the ninja sits at 1.5.
		ninjaTransform.position = new Vector3(ninjaTransform.position.x, ninjaStartY + yDiff * ninjaEatYMotion.Value, ninjaTransform.position.z);
		ninjaEatYMotion.Tick();
		ninjaTransform.Rotate(Vector3.forward * ninjaRotationSpeed * Time.fixedDeltaTime);
	}
}
