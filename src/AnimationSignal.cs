/*
 * Sets the configured Animator trigger when this signal method is called.
 */
using UnityEngine;


public class AnimationSignal : MonoBehaviour {
	public string triggerName;

	public Animator animator;

	[Signal]
	private void TriggerAnimation() {
		animator.SetTrigger (triggerName);
	}
}
