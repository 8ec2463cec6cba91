/*
 * Each physics step copies the sibling Bobcat's mode into two Animators: cannon versus idle for
 * the cannon, and an open lid during cool-off. The lid also stays open once the Bobcat component
 * is gone.
 */
using UnityEngine;

public class BobCatAnimator : MonoBehaviour {

	public Animator cannonAnimator;
	public Animator lidAnimator;
	private Bobcat bobcat;

	// Use this for initialization
	void Start () {
	
		bobcat = GetComponent<Bobcat>();
	}
	
	void FixedUpdate () {

		if(bobcat)
		{
			cannonAnimator.SetBool("Idle", !bobcat.IsMode(Bobcat.Mode.Cannon));
			cannonAnimator.SetBool("Cannon", bobcat.IsMode(Bobcat.Mode.Cannon));

			lidAnimator.SetBool("Open", bobcat.IsMode(Bobcat.Mode.CoolOff));
		}
		else
		{

			lidAnimator.SetBool("Open", true);
		}
	}
}
