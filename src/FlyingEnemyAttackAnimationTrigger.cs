/*
 * Runs the flying enemy's eat sequence. The flyer stops patrolling and plays its attack. Each
 * physics step then pulls the ninja toward the eat point, turns its z angle toward the eat
 * point's, and drags the main camera toward the flyer.
 */
using UnityEngine;

public class FlyingEnemyAttackAnimationTrigger : EnemyAttackAnimationTrigger {

	public Transform ninjaEatPosition;
	public float ninjaRotationSpeed = 3f;

	private static float moveToNinjaSpeed = 7f;
	private static float cameraSpeed = 4f;

    protected override void ActivateAnimation() {
        PatrollingFlyer flyer = transform.parent.GetComponent<PatrollingFlyer>();
        flyer.animator.SetTrigger("Attack");
        flyer.enabled = false;
    }

    protected override void ActivationFixedUpdate() {
		// At a 0.02 s step the factor is 0.14, which closes 14% of the gap per step.
		ninjaTransform.position = Vector2.Lerp(ninjaTransform.position, ninjaEatPosition.position, moveToNinjaSpeed * Time.fixedDeltaTime);
			
		Quaternion toRotation = ninjaTransform.rotation;
		// Only the z angle is taken from the eat point; x and y stay as they are.
		toRotation.eulerAngles = new Vector3(toRotation.eulerAngles.x, toRotation.eulerAngles.y, ninjaEatPosition.eulerAngles.z);
		ninjaTransform.rotation = Quaternion.Lerp(ninjaTransform.rotation, toRotation, Time.fixedDeltaTime * ninjaRotationSpeed);

		Transform mainCamera = Camera.main.transform;
		Vector3 targetV = new Vector3(transform.parent.position.x, transform.parent.position.y, mainCamera.position.z);
		mainCamera.position = Vector3.Lerp(mainCamera.position, targetV, cameraSpeed * Time.fixedDeltaTime);
	}
}
