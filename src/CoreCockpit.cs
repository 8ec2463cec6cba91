/*
 * Drives a boss cockpit through a list of rooms. While the player is grounded, it glides toward
 * the current room's cockpit point. When that room is dead, it swaps which fist side-hits and
 * which aims upward, moves on to the next room and starts side attacks. Each EndSideAttack after
 * the intro starts a spin that spawns from pipes on a loop. StopSpinning ends the spin and rotates
 * the cockpit back to zero before the up attack. Die cancels pending invokes, disables colliders,
 * fires death signals and fades renderers out.
 */
using UnityEngine;
using System.Collections.Generic;

public class CoreCockpit : MonoBehaviour {
    public Signal[] deathSignals;
    public List<Collider2D> deathColliders;
    public List<SpriteRenderer> fadeRenderers;
    public CurveTicker returnRotationMotion;
	public GameObject heightChangers;
	public Transform[] introSideHitPoints;
	public CoreDamageTarget coreDamageTarget;
	public Animator laserAnimator;
	public Animator headAnimator;
	public Animator cannonAnimator;
	public Animator cannonAnimatorTwo;
	public Animator[] fistAnimators;
	public float spinStartSpeed;
	public float spinPipeSpawnInterval;
	public CoreRoom[] rooms;
	public PipeSpawner[] pipeSpawners;
	public CoreFist leftFist;
    public CoreFist rightFist;
	
	/// <summary>
	/// Set to spinStartSpeed at each spin; degrees per second, with the sign taken from
	/// spinDirection.
	/// </summary>
	float spinSpeed;
	
	CoreFist sideHitFist;
	CoreFist upAttackFist;
	int roomIndex;
	Ninja ninja;
	/// <summary>
	/// Cycles 0 to 3: at 0 and 1 a burst starts at pipe one, at 2 and 3 it starts at pipe three.
	/// </summary>
	int pipeSpawnCounter;
	/// <summary>
	/// Set by SpawnFromPipes and released one second later, so calls in that second are ignored.
	/// </summary>
	bool spawnLock;
	bool introFistsDone;
	CoreCockpit.Mode mode;
	/// <summary>
	/// Flipped in StopSpinning, so consecutive spins alternate direction.
	/// </summary>
	int spinDirection = 1;
    float returnStartAngle;
    float returnDelta;
	public float moveSpeed = 1;
	public float pipeSpawnInterval = 0.5f;
	public float upAttackDelay = 1.5f;
	public float introDelay = 3;
	public float fistIntroDelay = 0.5f;
	public float fadeSpeed = 1;

	void Start () {
		ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
		// The right fist aims upward first; StartAttack swaps the roles at each room.
		upAttackFist = rightFist;
		sideHitFist = leftFist;
		// Stays off until StartIntro, so the cockpit does not move toward rooms before the intro.
		enabled = false;
	}
	
	[Signal]
	void Activate() {
		rooms[roomIndex].EnableHeightChangers();
		Invoke("StartIntro", introDelay);
	}
	
	void StartIntro() {
		enabled = true;
		headAnimator.SetTrigger("Start Intro");
		Invoke ("StartFistIntro", fistIntroDelay);
    }
	
	void StartFistIntro()
	{
		leftFist.StartSideAttack(introSideHitPoints[0].position);
		rightFist.StartSideAttack(introSideHitPoints[1].position);
		AnimateFists("Start Intro");
	}

	void AnimateFists (string trigger) {
		for (int i = 0; i < fistAnimators.Length; i++) {
			fistAnimators[i].SetTrigger(trigger);
		}
	}

	void StartSpinning() {
		heightChangers.transform.position = transform.position;
		heightChangers.SetActive(true);
		coreDamageTarget.Appear();
		laserAnimator.SetTrigger("Extend");
		SpinSpawnFromPipes();
		mode = Mode.spin;
		spinSpeed = spinStartSpeed;
		rooms[roomIndex].DisableHeightChangers();
	}
	
	void ActivateCannonTwo () {
		cannonAnimatorTwo.SetBool("Fire", true);
	}
	
	public void StopSpinning() {
		heightChangers.SetActive(false);
		rooms[roomIndex].EnableHeightChangers();
		spinDirection *= -1;
		laserAnimator.SetTrigger("Retract");
		mode = Mode.returnFromSpin;
        returnRotationMotion.ResetMotion();
        returnStartAngle = transform.eulerAngles.z;
        // Signed shortest turn to zero: a start of 270 gives 90, so the return goes up through 360
        // instead of back down 270 degrees.
        returnDelta = Mathf.DeltaAngle(returnStartAngle, 0);
        // Both cannons stop firing only when the first cannon animator is assigned.
        if (cannonAnimator) {
        	cannonAnimatorTwo.SetBool("Fire", false);
			cannonAnimator.SetBool("Fire", false);
		}
		// Also stops the repeating SpinSpawnFromPipes loop and any pending pipe spawns, so the
		// spawn lock whose release is cancelled with them is released here.
		CancelInvoke();
		spawnLock = false;
	}

	public void SpawnFromPipes() {
		if (spawnLock || !introFistsDone) {
			return;
		}
		spawnLock = true;
		Invoke("ReleaseSpawnLock", 1);
		if (pipeSpawnCounter < 2) {
			SpawnFromPipeOne();
			// With pipeSpawnInterval 0.5, pipe one fires at 0, pipe two at 0.5 and pipe three at
			// 1.0; the order reverses when the counter is 2 or 3.
			Invoke("SpawnFromPipeThree", pipeSpawnInterval * 2);
		}
		else {
			SpawnFromPipeThree();
			Invoke("SpawnFromPipeOne", pipeSpawnInterval * 2);
		}
		Invoke("SpawnFromPipeTwo", pipeSpawnInterval);
		pipeSpawnCounter++;
		if (pipeSpawnCounter > 3) {
			pipeSpawnCounter = 0;
		}
	}
	
	void ReleaseSpawnLock() {
		spawnLock = false;
	}
	
	void SpawnFromPipeOne() {
		pipeSpawners[0].InitiateSpawning();
	}
	
	void SpawnFromPipeTwo() {
		pipeSpawners[1].InitiateSpawning();
	}
	
	void SpawnFromPipeThree() {
		pipeSpawners[2].InitiateSpawning();
	}
	
	void HandleDead () {
		for (int i = 0; i < fadeRenderers.Count; i++) {
			// Renderers that are disabled, including those already faded out, are skipped.
			if (!fadeRenderers[i].enabled) {
				continue;
			}
			// Alpha drops by fadeSpeed per second, so a fadeSpeed of 1 fades an opaque renderer in
			// about one second.
			fadeRenderers[i].color = new Color(fadeRenderers[i].color.r, fadeRenderers[i].color.g, fadeRenderers[i].color.b, fadeRenderers[i].color.a - fadeSpeed * Time.fixedDeltaTime);
			if (fadeRenderers[i].color.a <= 0) {
				fadeRenderers[i].enabled = false;
			}
		}
	}

	void FixedUpdate() {
		if (mode == Mode.dead) {
			HandleDead();
			return;
		}
		if (mode == Mode.spin) {
			HandleSpinning();
		}
		else if (mode == Mode.returnFromSpin) {
			HandleReturnFromSpin();
		}
		// Movement and room checks stop once every room index is used or while the player is
		// airborne.
		if (roomIndex >= rooms.Length || !ninja.Grounded) {
			return;
		}
		if (rooms[roomIndex].Dead) {
			StartAttack();
		}
		// A fixed lerp factor eases in: at moveSpeed 1 and a 0.02 step, each step covers 2% of the
		// remaining distance.
		transform.position = Vector3.Lerp(transform.position, rooms[roomIndex].cockPitPoint.position, moveSpeed * Time.fixedDeltaTime);
	}
    
	void HandleSpinning () {
		transform.Rotate(Vector3.back * spinSpeed * Time.fixedDeltaTime * spinDirection);
	}
	
	void HandleReturnFromSpin() {
		returnRotationMotion.Tick();
        float angle = returnStartAngle + returnDelta * returnRotationMotion.Value;
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, angle);
        if (returnRotationMotion.Off) {
        	// Snaps to exactly zero so that no leftover rotation from the curve remains.
        	transform.rotation = Quaternion.identity;
			mode = Mode.attack;
        	Invoke("StartUpAttack", upAttackDelay);
		}
	}
	
	void StartAttack() {
		mode = Mode.attack;
		rooms[roomIndex].DisableHeightChangers();
		// The next physics step checks the following room's state.
		roomIndex++;
		if (sideHitFist == leftFist) {
			sideHitFist = rightFist;
			upAttackFist = leftFist;
		}
		else {
			sideHitFist = leftFist;
			upAttackFist = rightFist;
		}
		StartRegularSideAttack();
	}
    
	public void EndSideAttack () {
		// The first call after the intro's side hit starts a regular side attack instead of a
		// spin.
		if (!introFistsDone) {
			introFistsDone = true;
			StartRegularSideAttack();
			return;
		}
		StartSpinning();
	}
	
	void StartRegularSideAttack() {
		AnimateFists("Side Hit");
		leftFist.StartSideAttack(rooms[roomIndex].leftSideAttackPoint.position);
		rightFist.StartSideAttack(rooms[roomIndex].rightSideAttackPoint.position);
	}

	public void StartUpAttack() {
		AnimateFists("Up Attack");
		mode = Mode.attack;
		upAttackFist.StartAiming(rooms[roomIndex]);
	}

	void SpinSpawnFromPipes () {
		SpawnFromPipeOne();
		Invoke("SpawnFromPipeTwo", spinPipeSpawnInterval);
		Invoke("SpawnFromPipeThree", spinPipeSpawnInterval * 2);
		// Reschedules itself every twelve pipe intervals; only CancelInvoke in StopSpinning or Die
		// ends the loop.
		Invoke("SpinSpawnFromPipes", pipeSpawnInterval * 12);
	}

    public void Die() {
        mode = Mode.dead;
        // Stops every pending invoke on this component, including spawns and a scheduled up
        // attack.
        CancelInvoke();
        headAnimator.SetTrigger("Die");
        laserAnimator.SetTrigger("Retract");
        for (int i = 0; i < deathColliders.Count; i++) {
            deathColliders[i].enabled = false;
        }
        for (int i = 0; i < deathSignals.Length; i++) {
	        deathSignals[i].Invoke();
        }
    }
    
	public void TakeDamage () {
		headAnimator.SetTrigger("Hurt");
	}
	
	public enum Mode
	{
		attack,
		spin,
		returnFromSpin,
		dead
	}
}
