/*
 * Wraps the base Spawner around an Animator "Spawning" bool: InitiateSpawning raises the bool
 * instead of spawning, and every FixedUpdate lowers it before the base logic runs, so it stays set
 * for one physics step at most. Spawn itself is left to whatever calls it later, and a one-shot
 * Spawn clears the bool too.
 */
using UnityEngine;

public class AnimatorSpawner : Spawner 
{
	public Animator animator;
	
	public override void Start ()
	{
		// With no Animator assigned, the first Animator found on the parent or under it is used.
		if(!animator)
			animator = transform.parent.GetComponentInChildren<Animator>();
		animator.SetBool("Spawning", false);
		base.Start();
	}

	public override void FixedUpdate ()
	{
		animator.SetBool("Spawning", false);
		base.FixedUpdate();
	}
	
	public override void InitiateSpawning ()
	{
		if(spawningLocked) return;
		animator.SetBool("Spawning", true);
	}
	
	public override Enemy Spawn ()
	{
		if(oneShot)
			animator.SetBool("Spawning", false);
		return base.Spawn();
	}
}
