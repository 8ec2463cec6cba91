/*
 * Loops an attack animation: StartAttack sets the integer state to 0 and the attack flag, then 0.1
 * s later GoToWantedAttack sets stateNumber and schedules StartAttack again after animationDelay.
 */
using UnityEngine;

public class AnimatorStateSetter : MonoBehaviour
{
	private Animator animator;
	public int stateNumber = 1;
	public float animationDelay = 1.2f;
    #region An ugly hack
    private string stateName = "Attacking";
    #endregion

	void Start ()
	{
		animator = GetComponent<Animator> ();
		StartAttack ();
	}

	void Update ()
	{
		// Sound effects are muted on every frame while this component runs.
		SoundManager.MuteSoundEffects ();
	}

	private void StartAttack ()
	{
		animator.SetInteger (stateName, 0);
		animator.SetBool ("Going For Attack", true);
		Invoke ("GoToWantedAttack", 0.1f);
	}

	private void GoToWantedAttack ()
	{
		animator.SetInteger (stateName, stateNumber);
		Invoke ("StartAttack", animationDelay);
	}
}
