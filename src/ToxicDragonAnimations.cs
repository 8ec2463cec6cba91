/*
 * Copies the dragon's lurk mode into the animator's Lurk bool on every physics step. Pain fires
 * its trigger and disables this component, leaving the bool at its last value.
 */
using UnityEngine;

public class ToxicDragonAnimations : MonoBehaviour
{
	ToxicDragon toxicDragon;
	Animator animator;
	
	void Start()
	{
		toxicDragon = GetComponent<ToxicDragon>();
		animator = GetComponent<Animator>();
	}
	
	void FixedUpdate()
	{
		animator.SetBool("Lurk", toxicDragon.CurrentMode == ToxicDragon.Mode.Lurk);
	}
	
	public void Pain()
	{
		animator.SetTrigger("Pain");
		enabled = false;
	}
}
