/*
 * Does nothing while the Bobcat component exists, and takes over after Bobcat's Die removes it. On
 * its first active step it may turn the saved turret target by 180°. Then it eases the turret
 * toward that target, using spring logic and limits copied from Bobcat, until a MoveLeft or
 * MoveRight signal sets a direction for the mover.
 */
using UnityEngine;

public class BobcatDriver : MonoBehaviour {

	private BobcatMover mover;
	private Bobcat bobCat;
	public float newMaxSpeed;
	public float rotationSpeed;
	public Transform turret;
	
	/// <summary>
	/// Stays null until a signal arrives; while it is null the turret is eased back instead of the
	/// body moving.
	/// </summary>
	private int? direction;

	private Quaternion targetRotation;
	
	private float maxAngle;
	private float deltaModifier;
	private float cannonRotationAcceleration;
	private float cannonRotationMaxSpeed;
	private float cannonRotationSpeed;

	private bool rotated;
	
	// Use this for initialization
	void Start () {
	
		mover = GetComponent<BobcatMover>();
		bobCat = GetComponent<Bobcat>();

		targetRotation = turret.rotation;
		// Copied in Start because the Bobcat component is destroyed before this script ever acts.
		maxAngle = bobCat.maxAngle;
		deltaModifier = bobCat.deltaModifier;
		cannonRotationAcceleration = bobCat.cannonRotationAcceleration;
		cannonRotationMaxSpeed = bobCat.cannonRotationMaxSpeed;

	}
	
	void FixedUpdate () {
		
		
		if (bobCat)
		{
			return;
		}
		
		if (!rotated)
		{		
			// Tests the turret's current angle, not the saved one: if it lies within 90..270, the
			// saved target gets 180° added.
			if ( turret.eulerAngles.z >= 90 )
			{
				if ( turret.eulerAngles.z <= 270 )
				{
			
					targetRotation.eulerAngles = new Vector3(
																targetRotation.eulerAngles.x, 
																targetRotation.eulerAngles.y, 
																targetRotation.eulerAngles.z+180
															);
					
				}
			}
		
		
			rotated = true;
		}
		
		
		if (direction == null)
		{
			ResetCannonRotation();
			return;
		}
		
		mover.MoveHorizontally(direction.Value);
	}
	
	void ResetCannonRotation()
	{
		
		float towards = targetRotation.eulerAngles.z;
	
		if (towards < maxAngle || towards > 270)
		{
			towards = maxAngle;
		}
		else if (towards > 180 - maxAngle)
		{
			towards = 180 - maxAngle;
		}
		
	
		float delta = Mathf.DeltaAngle(turret.eulerAngles.z , towards) * deltaModifier;
		
		float tmpRot = turret.eulerAngles.z;
		if (tmpRot > 180)
		{
			if ( (Helpers.AngleOnLeftSide(tmpRot) && !Helpers.AngleOnLeftSide(towards)) || 
				(!Helpers.AngleOnLeftSide(tmpRot) && Helpers.AngleOnLeftSide(towards))
			)
			{
				delta = Helpers.InverseAngleDelta(delta);
			}
		}
		
		
		cannonRotationSpeed += delta * cannonRotationAcceleration * Time.fixedDeltaTime;
		if (Mathf.Abs(cannonRotationSpeed) > cannonRotationMaxSpeed)
		{
			cannonRotationSpeed = delta * cannonRotationMaxSpeed;
		}
		
		turret.Rotate(Vector3.forward * cannonRotationSpeed);
	}
	
	[Signal]
	void MoveRight()
	{
		// Only MoveRight raises the max speed; MoveLeft keeps whatever speed the mover already
		// has.
		mover.maxSpeed = newMaxSpeed;
		direction = 1;
	}
		
	[Signal]
	void MoveLeft()
	{
		direction = -1;
	}
}
