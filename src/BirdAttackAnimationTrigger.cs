/*
 * Takes over a Bird when the base attack trigger fires. It disables the Bird component, cancels
 * its invokes, plays Attack, drops whatever is held and faces the ninja. After that, each physics
 * step keeps releasing drops and eases the head toward the ninja.
 */
using UnityEngine;

public class BirdAttackAnimationTrigger : EnemyAttackAnimationTrigger
{
	public Bird bird;

	public float headRotationSpeed;

	protected override void ActivateAnimation()
	{
		// Disabling Bird stops its FixedUpdate, so its own head easing and point movement no
		// longer fight this one.
		bird.enabled = false;
		bird.animator.SetTrigger("Attack");
		bird.dropSpawner.DropDrop();

		bool notFliped = ninjaTransform.position.x > transform.position.x;
		bird.animator.transform.eulerAngles = notFliped ? Vector3.zero : new Vector3(0, 180);

		// Cancels the bird's pending shooting, idling and moving invokes.
		bird.CancelInvoke();
	}

    protected override void ActivationFixedUpdate()
	{
		bird.dropSpawner.DropDrop();

        Vector3 neckTargetPoint = (ninjaTransform.position - bird.head.position).normalized;

        // The current rotation is saved, then the head's right axis is pointed at the ninja to
        // read off the resulting up vector; the Lerp below overwrites the rotation again.
        Quaternion lookRotation = bird.head.rotation;
        bird.head.right = neckTargetPoint;
        // Up is kept pointing upward so the head is not turned upside down.
        Vector3 upDir = bird.head.up.y > 0 ? bird.head.up : -bird.head.up;
        bool notFliped = ninjaTransform.position.x > bird.head.position.x;

        Quaternion targetRotation = Helpers.LookRotation(upDir, notFliped);

        bird.head.rotation = Quaternion.Lerp(lookRotation, targetRotation, headRotationSpeed * Time.fixedDeltaTime); ;
    }
}
