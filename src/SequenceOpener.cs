/*
 * Map button that fires its Activate animation, plays a click sound and flips the scroll to its
 * sequence.
 */
using UnityEngine;

public class SequenceOpener : MapButton
{
	public LegacySequence sequence;
	public ScrollAnimations scrollAnimations;
	public Transform shadowBugPosition;
	public string soundEvent = "Map/Click";
	private Animator animator;

	private void Start()
	{
		animator = GetComponent<Animator>();
	}
	
	public override void Activate ()
	{
		animator.SetTrigger("Activate");
		// Clears the trigger after 0.1 s so it does not stay set for a later transition.
		Invoke ("ResetTrigger", 0.1f);
		scrollAnimations.FlipPage(sequence);
		SoundManager.PlaySound(soundEvent);
	}

	private void ResetTrigger()
	{
		animator.ResetTrigger("Activate");
	}
}
