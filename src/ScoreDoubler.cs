/*
 * Timed power-up behind the static DoublingOn flag. Activation sets the flag and shows the
 * animator, and disabling clears and hides it. While on, it hides the visual if the ninja dies.
 * Start registers the instance and resets the flag.
 */
using UnityEngine;

public class ScoreDoubler : InfinitePowerUp {

	private static bool doublingOn = false;
	private static ScoreDoubler instance;
	public Animator animator;

	private Ninja ninja;

	public static ScoreDoubler Instance {
		get {
			return instance;
		}
	}

	void Start(){
		doublingOn = false;
		instance = this;

		Transform ninjaTransform = GameObject.FindGameObjectWithTag("Player").transform;
		ninja = ninjaTransform.GetComponent<Ninja>();

		// One second later, FollowTarget starts tracking the player.
		Invoke("StartFollow", 1);
	}

	void StartFollow (){
		GetComponent<FollowTarget>().target = ninja.transform;
	}

	public static bool DoublingOn{
		get {return doublingOn;}
	}

	protected override void HandleDisabling () {}

	protected override void HandlePowerUp () {
		if(ninja.Dead)animator.SetBool("Visible", false);
	}

	protected override void StartActivation () {
		doublingOn = true;
		animator.SetBool("Visible", true);
	}

	protected override void StartDisabling () {
		doublingOn = false;
		animator.SetBool("Visible", false);
	}
}
