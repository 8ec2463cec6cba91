/*
 * A boss orb that spins at introSpeed until the player's first attack, which plays the song and
 * starts aiming. Aiming and shooting then alternate through Invoke after aimTime and shootTime,
 * with the lasers off while aiming and on while shooting. Die stops the cycle, hides the aim
 * visuals and height changers, and fires deathSignals after deathDelay.
 */
using UnityEngine;

public class CoreOrb : MonoBehaviour {
	public enum Mode {aiming, shooting, dead, intro}
	public string songEvent;
    public GameObject heightChangers;
	public GameObject[] aimVisuals;
	public Animator[] onOffLaserAnimators;
	public float introSpeed;
	public Signal[] deathSignals;
	Ninja ninja;
	public float rotationSpeed = 1;
	public float aimTime = 1;
	public float shootTime = 2;
	public float deathDelay = 1;
	Mode mode = Mode.intro;

	void Awake () {
		// The static shell counter is reset here, before the shells' Start calls increment it.
		GarrizaShell.count = 0;
	}
	
	void Start () {
		ninja = GameObject.FindGameObjectWithTag ("Player").GetComponent<Ninja> ();
	}
	
	void FixedUpdate () {
		if (mode == Mode.intro)
			HandleIntro ();
		else if (mode == Mode.aiming)
			HandleAiming ();
	}
	
	void HandleIntro () {
		transform.Rotate (Vector3.forward * introSpeed * Time.fixedDeltaTime);
		if (ninja.AttackInProgress) {
			// The song is skipped when PersistingManager.PreviousLevel equals the loaded level.
			if (PersistingManager.PreviousLevel != Application.loadedLevel)
				SoundManager.PlaySound (songEvent);
			StartAiming ();
		}
	}
	
	void ToggleLasers (bool value) {
		for (int i = 0; i < onOffLaserAnimators.Length; i ++) {
			onOffLaserAnimators[i].SetBool ("On", value);
		}
	}
	
	void StartAiming () {
		mode = Mode.aiming;
		Invoke ("StartShooting", aimTime);
		ToggleLasers (false);
	}
	
	void StartShooting () {
		mode = Mode.shooting;
		ToggleLasers (true);
		Invoke ("StartAiming", shootTime);
	}
	
	void HandleAiming () {
		Vector3 subAimPoint = (ninja.transform.position - transform.position).normalized;
		// The orb's target direction is the player direction turned 90 degrees, as (-y, x). Of the
		// two opposite perpendiculars, the one needing the smaller turn wins. For example, from z
		// 10 with targets at 80 and 260, the deltas are 70 and -110, so A is used.
		Vector3 targetAimDirection = new Vector3 (-subAimPoint.y, subAimPoint.x);
		Quaternion targetRotationA = Helpers.LookRotation (targetAimDirection, true);
		Quaternion targetRotationB = Helpers.LookRotation (-targetAimDirection, true);
		float angleDistA = Mathf.DeltaAngle (transform.eulerAngles.z, targetRotationA.eulerAngles.z);
		float angleDistB = Mathf.DeltaAngle (transform.eulerAngles.z, targetRotationB.eulerAngles.z);
		bool useA = Mathf.Abs (angleDistA) < Mathf.Abs (angleDistB);
		Quaternion targetRotation = useA ? targetRotationA : targetRotationB;
		transform.rotation = Quaternion.Lerp (transform.rotation, targetRotation, rotationSpeed * Time.fixedDeltaTime);
	}
	
	public void Die () {
		// CancelInvoke drops any pending StartAiming or StartShooting. The delayed death invoke
		// comes after it, so that invoke is not cancelled too.
		CancelInvoke ();
		ToggleLasers (false);
		mode = Mode.dead;
		for (int i = 0; i < aimVisuals.Length; i ++) {
			aimVisuals[i].SetActive (false);
		}
		Invoke ("ActivateDelayedDeathEffects", deathDelay);
		heightChangers.SetActive (false);
	}
	
	void ActivateDelayedDeathEffects () {
		for (int i = 0; i < deathSignals.Length; i ++) {
			deathSignals[i].Invoke ();
		}
	}
}
