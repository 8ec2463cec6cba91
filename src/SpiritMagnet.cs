/*
 * Timed power-up whose MagnetMultiplier returns magnetPower while active and 1 otherwise, so
 * callers can always multiply by it. Start registers the instance and, after one second, points
 * FollowTarget at the player. The animator shows during activation and hides on disabling or the
 * ninja's death.
 */
using UnityEngine;

public class SpiritMagnet : InfinitePowerUp {
	private static bool magnetOn = false;
	private static float magnetMultiplier;
	private static SpiritMagnet instance;
	public Animator animator;

	public float magnetPower = 2;

	private Ninja ninja;

	public static SpiritMagnet Instance {
		get {
			return instance;
		}
	}

	void Start(){
		instance = this;
		magnetOn = false;
		// The static copy is taken only in Start, so later edits to magnetPower do not reach
		// MagnetMultiplier.
		magnetMultiplier = magnetPower;

		Transform ninjaTransform = GameObject.FindGameObjectWithTag("Player").transform;
		ninja = ninjaTransform.GetComponent<Ninja>();

		Invoke("StartFollow", 1);
	}

	void StartFollow (){
		GetComponent<FollowTarget>().target = ninja.transform;
	}

	public static float MagnetMultiplier {
		get {
			return magnetOn ? magnetMultiplier : 1;
		}
	}

	protected override void HandleDisabling () {}

	protected override void HandlePowerUp () {
		if(ninja.Dead)animator.SetBool("Visible", false);
	}

	protected override void StartActivation () {
		magnetOn = true;
		animator.SetBool("Visible", true);
	}

	protected override void StartDisabling () {
		magnetOn = false;
		animator.SetBool("Visible", false);
	}
}
