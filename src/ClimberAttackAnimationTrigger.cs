/*
 * Runs the climber's attack on the player. Starting the attack stops the path tween, hands the
 * body to physics, disables Climber's movement and mirrors a flipped climber. Each later step
 * pulls the player toward the eat point and turns the player's z rotation toward that point's z
 * rotation.
 */
using UnityEngine;
using System.Collections;

public class ClimberAttackAnimationTrigger : EnemyAttackAnimationTrigger{
	public Climber climber;
	public Transform ninjaEatPosition;
	public float ninjaRotationSpeed = 100f;
	public float cameraSpeed=4f;
	private static float moveToNinjaSpeed=10f;

	protected override void ActivateAnimation (){
		climber.animator.SetTrigger("Attack");
		climber.KillPathTweener();
		climber.GetComponent<Rigidbody2D>().isKinematic=false;
		// Disabling Climber stops its FixedUpdate, so it no longer overwrites position and
		// rotation.
		climber.enabled=false;
		CameraFollow camera=Camera.main.GetComponent<CameraFollow>();
		camera.yOffset=0f;
		if(Helpers.IsTransformVerticallyFlipped(climber.transform)){
			// Negates the z angle, zeroes the y angle and mirrors the x scale, so the attack plays
			// from the unflipped pose.
			climber.transform.eulerAngles=new Vector3(climber.transform.eulerAngles.x,0f,-climber.transform.eulerAngles.z);
			climber.transform.localScale=new Vector3(-climber.transform.localScale.x,climber.transform.localScale.y,climber.transform.localScale.z);
		}
	}

	protected override void ActivationFixedUpdate(){
		// Vector2.Lerp drops z, so the player's z is set to 0.
		ninjaTransform.position=Vector2.Lerp(ninjaTransform.position,ninjaEatPosition.position,moveToNinjaSpeed*Time.fixedDeltaTime);
		Quaternion ninjaTargetRotation=ninjaTransform.rotation;
		ninjaTargetRotation.eulerAngles=new Vector3(ninjaTargetRotation.eulerAngles.x,ninjaTargetRotation.eulerAngles.y,ninjaEatPosition.eulerAngles.z);
		ninjaTransform.rotation=Quaternion.Lerp(ninjaTransform.rotation, ninjaTargetRotation, Time.fixedDeltaTime*ninjaRotationSpeed);
	}
}
