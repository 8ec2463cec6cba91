/*
 * Advances the scroll-end hiders on each animation phase and acts on the last hider's state. On
 * opening it shows either the map or the stored sequence's screen; on idle it stops animating.
 * FlipPage stores the sequence, null meaning the map, and starts the animation.
 */
using UnityEngine;

public class ScrollAnimations : MonoBehaviour 
{
	public MapPieceHider[] scrollEnds;
	public Animator animator;
	public SequenceScreen sequenceScreen;
	public GameObject mapContent;
	private LegacySequence sequence;

	public void NextAnimationPhase()
	{
		MapPieceHider.State state = MapPieceHider.State.idle;
		foreach (MapPieceHider end in scrollEnds)
		{
			// Only the last end's state is kept; with no ends, the state stays idle.
			state = end.NextState();
		}

		if (state == MapPieceHider.State.opening)
		{
			if (sequence == null)
			{
				mapContent.SetActive(true);
				sequenceScreen.Hide();
			}
			else
			{
				mapContent.SetActive(false);
				sequenceScreen.Activate(sequence);
			}
		}
		else if (state == MapPieceHider.State.idle) SetAnimation(false);
	}

	public void FlipPage(LegacySequence newSequence = null)
	{
		sequence = newSequence;
		SetAnimation(true);
	}

	private void NextState()
	{
		foreach (MapPieceHider end in scrollEnds)
		{
			end.NextState();
		}
	}

	private void SetAnimation(bool value)
	{
		animator.SetBool("Animating", value);
	}
}
