/*
 * When signalled, sets the configured bool on the assigned Animator to the configured value.
 */
using UnityEngine;

public class AnimationBoolSignal : MonoBehaviour
{

	public string boolName;
	public bool value;

	public Animator animator;

	[Signal]
	private void TriggerAnimation ()
	{
		animator.SetBool (boolName, value);
	}
}
