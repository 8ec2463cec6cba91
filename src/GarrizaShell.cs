/*
 * A shell enemy that counts itself in a static count when it starts. It ignores damage until it
 * has been attacked. On death it disables its cord colliders after delay times splitDelay and
 * decrements the count; when the count falls below 1, the linked orb dies.
 */
using UnityEngine;
using System.Collections.Generic;

public class GarrizaShell : Enemy {
	public List<Collider2D> cordColliders;
	public CoreOrb coreOrb;
	bool attackAllowed;
	public static int count;
	
	public override void Start () {
		base.Start ();
		count ++;
		// The animator runs at a random whole-number speed from 0 to 1999 for 0.1 seconds and is
		// then reset to 1, so shells start at different points in their animation.
		animator.speed = Random.Range (0, 2000);
		Invoke ("ResetAnimator", 0.1f);
	}
	
	void ResetAnimator () {
		animator.speed = 1;
	}

	public override void Hurt(float delay, bool giveSpirits = false, bool applyHitEffect = false)
	{
		// Hurt calls that arrive before GetAttacked are dropped.
		if (!attackAllowed)
			return;
		base.Hurt (delay, giveSpirits, applyHitEffect);
	}

	public override void GetAttacked()
	{
		attackAllowed = true;
		base.GetAttacked();
	}

	protected override void Die(float delay)
	{
		base.Die(delay);
		Invoke ("DisableCordColliders", delay * splitDelay);
		count --;
		// With three shells, the third death brings the count to 0 and calls coreOrb.Die.
		if (count < 1)
			coreOrb.Die ();
	}
	
	void DisableCordColliders () {
		for (int i = 0; i < cordColliders.Count; i ++) {
			cordColliders[i].enabled = false;
		}
	}
}
