/*
 * Enemy hand at the tip of a SlimeArm, run by a mode. Intro waits for the intro scaler, then shows
 * the hidden objects and attacks. Attack moves the hand along its up vector at speed, and retreat
 * pins it to the retreating arm end. Outro plays the intro scale backward and returns the hand to
 * the pool, and dwell freezes it inside a pipe. The arm calls RetreatComplete when its pull-back
 * ends, and the hand then exits or is marked dead.
 */
using UnityEngine;

public class SlimeHand : Enemy {

	enum Mode {intro, attack, retreat, outro, dwell}
	/// <summary>
	/// LateWakeUp switches this to intro on each spawn.
	/// </summary>
	private Mode mode = Mode.attack;
	public SlimeHandWallSensor wallSensor;
	private bool Retreating { get { return mode == Mode.retreat; } }
	public float armOffset;
	public float speed;
	public float hitboxDelay;
	public Transform armEnd;
	public IntroScale introScaler;
	public SlimeArm slimeArm;
	public GameObject[] introHideObjects;
	
	/// <summary>
	/// Set by the arm through RetreatComplete, read through ArmRetreated, and cleared in
	/// LateWakeUp.
	/// </summary>
	private bool armRetreatComplete;
	[HideInInspector] public SlimeHandSpawner spawner;
	[HideInInspector] public bool retreatedToPipe;

	public float poolDelay = 10f;
	public float introSplashDelay = 1f;
	public float outroSplashDelay = 1f;
	public float pipeEnterDepth = 2.1f;
	public float exitPipeAnimationDelay = 0.5f;
	public float introFistDelay = 1f;
	public float pullBackSpeed = 2f;
	
	public bool ArmRetreated {
		get {
			return armRetreatComplete;	
		}
	}
	
	void FixedUpdate () {
		// A hand in dwell does nothing until Retreat switches the mode.
		if (mode == Mode.dwell) {
			return;
		}

		if (mode == Mode.intro) {
			HandleIntro ();
		} else if (mode == Mode.outro) {
			HandleOutro ();
		} else {
			HandleMoving ();
		}
	}

	void HandleOutro () {
		// The outro ends once the intro scaler, running backward, disables itself.
		if (!introScaler.enabled) {
			ResetForPool ();
		}
	}

	void HandleIntro () {
		if (introScaler.enabled) {
			return;
		}
		ToggleIntroObjects (true);
		mode = Mode.attack;
	}

	void ToggleIntroObjects (bool value) {
		for(int i=0; i<introHideObjects.Length; i++) {
			introHideObjects[i].SetActive(value);
		}
	}

	void HandleMoving () {
		if (Retreating) {
			// Keeps the hand armOffset ahead of the arm end along its up vector while the arm
			// pulls back.
			transform.position = armEnd.position + transform.up * armOffset;
		} else if (!Dying) {
			transform.position += transform.up * speed * Time.fixedDeltaTime;
		}		
	}

	public override void WakeUp () {
		introScalerHelper.enabled = true;
		base.WakeUp ();

		// Falls back to the child named "Hit Box" when none is assigned.
		if (!hitBox) {
			hitBox = transform.Find ("Hit Box").gameObject;
		}

		// The hit box starts off and comes on after hitboxDelay. ChangeHitBoxDelay can replace
		// that timing.
		hitBox.GetComponent<Collider2D> ().enabled = false;
		CancelInvoke ("EnableHitbox");
		Invoke ("EnableHitbox", hitboxDelay);
	}

	void EnableHitbox () {
		hitBox.GetComponent<Collider2D> ().enabled = true;
	}

	public void LateWakeUp () {
		wallSensor.gameObject.SetActive(true);
		animator.gameObject.SetActive(true);
		armRetreatComplete = false;
		introScaler.Reset ();
		// Kinematic, so only the code moves the hand.
		GetComponent<Rigidbody2D> ().isKinematic = true;
		mode = Mode.intro;
		GetComponent<Collider2D> ().enabled = true;
		ToggleIntroObjects (false);
		slimeArm.WakeUp ();
		retreatedToPipe = false;
	}

	void Splash () {
		if (spawner) {
			spawner.Splash ();
		}
	}
	
	public override void ResetForPool () {
		slimeArm.transform.parent = transform;
		slimeArm.ResetForPool ();
		base.ResetForPool ();
	}
	
	protected override void Die (float delay) {
		base.Die (delay);
		if (Retreating) {
			// The arm stops pulling back during the death delay, and its end follows the hand's
			// connection point until StartArmDeath resumes the retreat.
			slimeArm.SetRetreat (false);
		}
		// The wait scales with the base splitDelay, e.g. delay 2 and splitDelay 0.5 wait 1 second.
		Invoke ("StartArmDeath", delay * splitDelay);
	}

	protected override void Disable () {
		base.Disable ();
	}
	
	void StartArmDeath () {
		// An arm already retreating resumes with its old return vector; otherwise a new retreat
		// starts from where the end is now.
		if (Retreating) {
			slimeArm.SetRetreat (true);
		} else {
			slimeArm.StartRetreat ();
		}
	}
	
	public void RetreatComplete () {
		armRetreatComplete = true;
		// Only a living, retreating hand exits; in every other case it is marked dead.
		if (Retreating && !Dead) {
			StartExit ();
		} else {
			healthState = HealthState.dead;
		}
	}

	void StartExit () {
		// A hand pulled back into a pipe goes straight to the pool, with no outro.
		if (retreatedToPipe) {
			ResetForPool ();
		} else {
			mode = Mode.outro;
			introScaler.curve.SetDirection (CurveTicker.Direction.backward);
			introScaler.curve.Tick ();
			introScaler.enabled = true;
			// The splash is timed to the backward scale by outroSplashDelay.
			Invoke ("Splash", outroSplashDelay);
		}
	}

	public void Retreat () {
		// The guard makes repeated calls, including from OccupyPipe or RetreatFromPipe, do nothing
		// once retreating.
		if (Retreating) {
			return;
		}
		TriggerFistAnimation ();
		wallSensor.gameObject.SetActive(false);
		// Stops a hand that was entering a pipe from locking into dwell after it has started
		// retreating.
		CancelInvoke ("ActivatePipeLock");
		slimeArm.StartRetreat ();
		mode = Mode.retreat;
	}

	public void OccupyPipe () {
		if (Retreating) {
			return;
		}
		hitBox.GetComponent<Collider2D> ().enabled = false;
		introScalerHelper.ToggleColliders(false);
		introScalerHelper.enabled = false;
		wallSensor.gameObject.SetActive(false);
		// The lock comes after the time needed to travel pipeEnterDepth at speed, e.g. 2.1 / 3 =
		// 0.7 s, after which the hand dwells.
		Invoke ("ActivatePipeLock", pipeEnterDepth / speed);
		// A pending unfist is dropped so the fist stays closed inside the pipe.
		CancelInvoke ("TriggerUnFistAnimation");
	}

	void ActivatePipeLock () {
		mode = Mode.dwell;
	}

	public void RetreatFromPipe (bool dead = false) {
		if (dead) {
			// A dead exit hides the model before retreating.
			animator.gameObject.SetActive (false);
		}
		// The retreat fists the hand first, so the unfist is scheduled after it.
		Retreat ();
		Invoke ("TriggerUnFistAnimation", exitPipeAnimationDelay);
		// Undoes OccupyPipe's collider and helper shutdown after the same delay as the unfist.
		Invoke ("EnableCollidersAfterPipe", exitPipeAnimationDelay);
	}

	void EnableCollidersAfterPipe () {
		introScalerHelper.ToggleColliders(true);
		introScalerHelper.enabled = true;
	}

	void TriggerUnFistAnimation () {
		animator.SetBool ("Fist", false);
	}

	public void FistAndUnfist () {
		animator.SetBool ("Fist", true);
		Invoke ("TriggerUnFistAnimation", introFistDelay);
	}

	public void TriggerFistAnimation () {
		// A scheduled unfist would reopen the fist, so it is cancelled first.
		CancelInvoke ("TriggerUnFistAnimation");
		animator.SetBool ("Fist", true);
	}

	public void ActivatePipeDeath () {
		// A hand dwelling in a pipe is hidden and forced dead before the immediate base death. In
		// both cases the arm dies too.
		bool hideModel = mode == Mode.dwell;
		if (hideModel) {
			animator.gameObject.SetActive (false);
			healthState = HealthState.dead;
			base.Die (0f);
		} else {
			base.Die (0f);
		}
		slimeArm.Die ();
	}

	public void Attack () {
		TriggerFistAnimation ();
	}

	public void ChangeHitBoxDelay (float delay) {
		CancelInvoke ("EnableHitbox");
		Invoke ("EnableHitbox", delay);
	}
}
