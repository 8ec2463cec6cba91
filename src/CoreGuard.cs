/*
 * Runs a boss cycle of laser spin, missile fire and a return to the starting rotation. The Awaken
 * signal starts the music and the spin. PrepareShooting readies both cannons, and after
 * shootPrepareTime missile mode aims a part at the player. After shootTime the boss turns back to
 * its start rotation and spins again once within spinThreshold. Die flashes, then after a delay
 * releases the music lock, fires the death signals, splits into pieces and kills the flyers.
 */
using UnityEngine;
using System.Collections;

public class CoreGuard : MonoBehaviour{
	/// <summary>
	/// mode starts as idle, the enum's first member. FixedUpdate acts only in missiles and
	/// prepareLaserSpin.
	/// </summary>
	private enum Mode {idle,laserSpin,missiles,prepareLaserSpin}
	public Transform rotatingPart;
	public Animator animator;
	public Animator cannonAnimator;
	public Animator cannonAnimatorTwo;
	public Animator glowAnimator;
	public Animator[] laserAnimators;
	public int laserDeathFadeSpeed;
	public float rotationSpeed;
	public float shootPrepareTime;
	public float shootTime;
	public float spinPrepareRotationSpeed;
	public float spinThreshold;
	public Signal[] deathSignals;
	public SplitToPieces deathSplitToPieces;
	public ForestBossFlyerKiller flyerKiller;
	public SpriteFlasher flasher;
	public SongLock songLock;
	private Ninja ninja;
	private Mode mode;
	private Quaternion startRotation;

	void Start(){
		// Needs an object tagged Player that carries a Ninja component.
		ninja=GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
		startRotation=transform.rotation;
	}

	[Signal]
	void Awaken(){
		songLock.PlayMusic ();
		StartSpin();
	}

	void HandlePrepareLaserSpin(){

		transform.rotation=Quaternion.Lerp(transform.rotation,startRotation,spinPrepareRotationSpeed*Time.fixedDeltaTime);
		// DeltaAngle measures across wrap-around, so 359 and 1 degree count as 2 degrees apart.
		if (Mathf.Abs(Mathf.DeltaAngle(transform.eulerAngles.z,startRotation.eulerAngles.z))<=spinThreshold){
			StartSpin();
		}
	}

	void StartSpin(){
		animator.SetTrigger("Spin");
		mode=Mode.laserSpin;
	}

	void ActivateSecondCannon(){
		cannonAnimatorTwo.SetTrigger("Fire");
	}

	void StartShooting(){
		// StopShooting fires shootTime after missile mode begins and moves the boss to
		// prepareLaserSpin.
		Invoke("StopShooting",shootTime);
		mode=Mode.missiles;
		cannonAnimator.SetTrigger("Fire");
		// The second cannon fires half a second after the first.
		Invoke("ActivateSecondCannon",0.5f);
	}

	void StopShooting(){
		TriggerCannonAnimators("Stop Shooting");
		mode=Mode.prepareLaserSpin;
	}

	void FixedUpdate(){
		if (mode==Mode.missiles){
			HandleMissileMode();
		}
		else if (mode==Mode.prepareLaserSpin){
			HandlePrepareLaserSpin();
		}
	}

	void HandleMissileMode(){
		Vector3 normal=(ninja.transform.position-rotatingPart.position).normalized;
		// The direction to the player turned 90 degrees counterclockwise, passed as the axis that
		// Helpers.LookRotation uses to aim rotatingPart.
		Vector3 right=new Vector3(-normal.y,normal.x);
		Quaternion newRotation=Helpers.LookRotation(right, true);
		newRotation=Quaternion.Lerp(rotatingPart.rotation,newRotation,rotationSpeed*Time.fixedDeltaTime);
		rotatingPart.rotation=newRotation;
	}

	public void PrepareShooting(){
		TriggerCannonAnimators("Prepare Shooting");
		animator.SetTrigger("Prepare Shooting");
		Invoke ("StartShooting",shootPrepareTime);
	}

	void TriggerCannonAnimators( string trigger ) {
		cannonAnimator.SetTrigger(trigger);
		cannonAnimatorTwo.SetTrigger(trigger);
	}

	public void Die( float delay ){
		flasher.StartFlashing();
		Invoke( "TriggerDeath", delay );
	}

	void TriggerDeath(){
		songLock.ReleaseLock();
		for (int i = 0; i < deathSignals.Length; i++) {
			deathSignals[i].Invoke();
		}
		deathSplitToPieces.Activate( 0f );
		flyerKiller.KillAllFlyers();
		animator.enabled=false;
		glowAnimator.enabled=true;
		for (int i = 0; i < laserAnimators.Length; i++) {
			// Sets the animators' playback speed multiplier, so the remaining laser animation runs
			// that many times faster.
			laserAnimators[i].speed=laserDeathFadeSpeed;
		}
	}
}
