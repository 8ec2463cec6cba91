/*
 * Runs a boss as a looping sequence of modes, and each mode is handled every physics step through
 * BobcatMover. Idle and cannon end themselves with a delayed NextMode. Steamroll only flips
 * direction and waits for another component, such as BobcatFlipper, to call NextMode. Cool-off
 * raises a BobcatGarriza taken from the hp list, then ends when that piece is Dead or the cool-off
 * timer fires. When the last piece dies, the obstructors are destroyed, the faders get DieByAlpha,
 * and this component removes itself.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Bobcat : MonoBehaviour 
{
	public Transform cannonPivot;

	public List<GameObject> hp;
	public List<GameObject> obstructors;
	public List<GameObject> faders;
	public Exit exit;
	
	/// <summary>
	/// Filled in hp-list order, so the last entry of hp is popped first.
	/// </summary>
	private Stack<BobcatGarriza> garrizaStack;
	public bool useIntro;

	public enum Mode { Idle , Steamroll, Cannon, CoolOff };
	public List<Mode> sequence;
	/// <summary>
	/// Wraps to 0 in NextMode, so the sequence loops forever. CurrentMode indexes sequence
	/// directly, so sequence must not be empty.
	/// </summary>
	private int sequenceIndex;

	private BobcatMover mover;
	private BobcatGarriza currentHp;

	private Transform ninja;
	private float cannonRotationSpeed;
	public float cannonRotationAcceleration;
	public float cannonRotationMaxSpeed;

	private float previousRotationSpeed;
	public float PreviousRotationSpeed
	{
		get
		{
			return previousRotationSpeed;
		}
	}
	
	/// <summary>
	/// Saved before the intro override. NextMode restores it on every call except the first one
	/// made while useIntro is still set, so the intro speed lasts through the first two modes.
	/// </summary>
	private float startMaxSpeed;
	
	private Timer coolOffTimer;
	public float coolOffTime = 5;
	public float cannonTime = 5;
	public float idleTime = 1.1f;
	public float rotationStartSpeed = -1;
	public float upwardsFix = 1;
	public float randomnessOnUpwardFix = 0.1f;
	public float maxAngle;
	public float deltaModifier;
	public float introMaxSpeed;

	private Mode CurrentMode
	{
		get
		{
			return sequence[sequenceIndex];
		}
	}
	
	/// <summary>
	/// Negated each time steamroll starts, so the first steamroll drives with +1 and later ones
	/// alternate.
	/// </summary>
	private int direction = -1;
	
	// Use this for initialization
	void Start () 
	{
		mover = GetComponent<BobcatMover>();
		ninja = GameObject.FindGameObjectWithTag("Player").transform;
		
		garrizaStack = new Stack<BobcatGarriza>();
		foreach (GameObject garriza in hp)
		{
			garrizaStack.Push(garriza.GetComponent<BobcatGarriza>());
		}

		// Must be read before the intro override below, or the intro speed would be saved as the
		// normal one.
		startMaxSpeed = mover.maxSpeed;

		if(useIntro)
		{
			mover.maxSpeed = introMaxSpeed;
		}

		// Starts the mode at index 0 so its Invoke or setup runs without waiting for a transition.
		StartMode();
	}
	
	void FixedUpdate () 
	{
		
		if (IsMode(Mode.Idle))
		{
			HandleIdle();
			return;
		}
		
		if (IsMode(Mode.Steamroll))
		{
			HandleSteamRoll();			
			return;
		}
		
		if (IsMode(Mode.Cannon))
		{
			HandleCannon();			
			return;
		}
		
		if (IsMode(Mode.CoolOff))
		{
			HandleCoolOff();			
			return;
		}		
	}
	
	void HandleCoolOff()
	{
		mover.ApplyBrakes();
		
		// With no live piece and an empty stack there is nothing to end, so only braking runs.
		if (Dead)
		{
			return;
		}
		
		
		// A destroyed wall ends the cool-off early; otherwise the timer ends it.
		if (currentHp.Dead)
		{
			EndCoolOff();
		}
		else if (coolOffTimer.FixedTick())
		{
			EndCoolOff();
		}
		
	}
	
	bool Dead
	{
		get
		{
			// Unity's bool conversion treats a destroyed BobcatGarriza as missing, so this turns
			// true once the current piece's object is gone and no pieces are left.
			return !currentHp && garrizaStack.Count < 1;
		}
	}
	
	void CheckDeath()
	{
		if (currentHp && currentHp.Dead && garrizaStack.Count < 1)
		{
			Die();
		}
	}
	
	void Die()
	{
		foreach(GameObject thisObstructor in obstructors)
		{
			Destroy(thisObstructor);
		}
		
		foreach(GameObject thisFader in faders)
		{
			DieByAlpha dba = thisFader.AddComponent<DieByAlpha>();
			dba.fadeSpeed = 2;
		}
		
		// Destroy(this) removes only this component; the GameObject and BobcatMover stay, so
		// BobCatAnimator opens the lid and BobcatDriver starts acting.
		Destroy(this);
	}
	
	public bool IsMode(Mode thisMode)
	{
		return CurrentMode == thisMode;
	}
	
	void HandleIdle()
	{
		mover.ApplyBrakes();
	}
	
	void HandleSteamRoll()
	{
		mover.MoveHorizontally(direction);
	}
	
	void HandleCannon()
	{
		mover.ApplyBrakes();
		RotateCannon();
	}
	
	/// <summary>
	/// Aims the cannon pivot at the player with spring-like motion: the angle error accelerates
	/// cannonRotationSpeed, which is capped and then applied as a rotation for this step.
	/// </summary>
	void RotateCannon()
	{
		if (!ninja)
		{
			return;
		}
		
		Vector3 toNinja = ninja.position - cannonPivot.position;
		
		Vector3 up = Vector3.up * upwardsFix;
		up += up * Random.Range(-randomnessOnUpwardFix, randomnessOnUpwardFix);
		// Raises the aim point by distance × upwardsFix × (1 ± jitter). For example, with
		// upwardsFix 1, randomness 0.1 and a target 10 units away, the lift is between 9 and 11
		// units.
		toNinja += toNinja.magnitude * up;
		
        // The aim vector turned by 90° becomes the up axis, so the rotation's x axis points along
        // the aim; a target straight to the right gives a z angle of 0.
        Vector3 side = new Vector3(-toNinja.y, toNinja.x).normalized;
        Quaternion rotation = Quaternion.LookRotation(Vector3.forward, side);
		
		float towards = rotation.eulerAngles.z;
		
		// Clamps the z angle to maxAngle..180-maxAngle. With maxAngle 20, 300 and 5 both become
		// 20, and 200 becomes 160.
		if (towards < maxAngle || towards > 270)
		{
			towards = maxAngle;
		}
		else if (towards > 180 - maxAngle)
		{
			towards = 180 - maxAngle;
		}
		
		// Signed shortest turn from the current pivot angle, between -180 and 180, scaled by
		// deltaModifier.
		float delta = Mathf.DeltaAngle(cannonPivot.eulerAngles.z , towards) * deltaModifier;
		
		float tmpRot = cannonPivot.eulerAngles.z;
		// For pivot angles above 180, the delta goes through Helpers.InverseAngleDelta when
		// Helpers.AngleOnLeftSide gives different answers for the pivot and the target.
		if (tmpRot > 180)
		{
			if ( (Helpers.AngleOnLeftSide(tmpRot) && !Helpers.AngleOnLeftSide(towards)) || 
				(!Helpers.AngleOnLeftSide(tmpRot) && Helpers.AngleOnLeftSide(towards))
			)
			{
				delta = Helpers.InverseAngleDelta(delta);
			}
		}
		
		
		// Speed accumulates delta × acceleration × step time; past the max magnitude it is reset
		// to delta × cannonRotationMaxSpeed.
		cannonRotationSpeed += delta * cannonRotationAcceleration * Time.fixedDeltaTime;
		if (Mathf.Abs(cannonRotationSpeed) > cannonRotationMaxSpeed)
		{
			cannonRotationSpeed = delta * cannonRotationMaxSpeed;
		}
		
		// Rotate takes degrees, so the speed is applied as degrees per physics step.
		cannonPivot.Rotate(Vector3.forward * cannonRotationSpeed);
		previousRotationSpeed = cannonRotationSpeed;
				
	}

	public void NextMode()
	{
		if(useIntro)
		{
			useIntro = false;
		}
		else
		{
			mover.maxSpeed = startMaxSpeed;
		}
		sequenceIndex++;
		
		if (sequenceIndex >= sequence.Count)
		{
			sequenceIndex = 0;
		}
		
		StartMode();
	}
	
	void StartMode()
	{
		
		if (IsMode(Mode.Idle))
		{
			// Invoke finds NextMode by its name string, so renaming that method would silently
			// stop these timed transitions.
			Invoke("NextMode", idleTime);
			return;
		}
		
		if (IsMode(Mode.Steamroll))
		{
			direction *= -1;
			return;
		}
		
		if (IsMode(Mode.Cannon))
		{
			// Each cannon phase starts spinning at rotationStartSpeed rather than at the previous
			// phase's final speed.
			cannonRotationSpeed = rotationStartSpeed;
			Invoke("NextMode", cannonTime);
			return;
		}
		
		if (IsMode(Mode.CoolOff))
		{
			ActivateGarriza();
			coolOffTimer = new Timer(coolOffTime, false);
			
			return;
		}
		
	}
	
	/// <summary>
	/// Pops a new piece only when none is current, so a piece that survives a cool-off is raised
	/// again next time. The hp list needs at least one entry, because Stack.Pop throws on an empty
	/// stack.
	/// </summary>
	void ActivateGarriza()
	{
		if (!currentHp)
		{
			currentHp = garrizaStack.Pop();	
		}

		currentHp.GoUp();
	}
	
	/// <summary>
	/// If the last piece is dead, Die runs. If the current piece is dead and more remain, the next
	/// piece is popped and raised at the next cool-off. Otherwise the surviving piece is lowered.
	/// Every path except Die moves on to the next mode.
	/// </summary>
	void EndCoolOff()
	{
		if (currentHp && currentHp.Dead && garrizaStack.Count < 1)
		{
			Die();
			return;
		}
		
		if (currentHp.Dead && garrizaStack.Count > 0)
		{
			currentHp = garrizaStack.Pop();	
		}
		else
		{
			currentHp.GoDown();
		}
		
		NextMode();
	}
}
