/*
 * Pooled wisp that fires its Disappear trigger once the player comes within 3 units, then disables
 * itself until it is woken from the pool again.
 */
using UnityEngine;

public class Wisp : Poolable
{
	private Ninja ninja;
	public Animator animator;
	private static float distanceForActivation = 3f;

	private void Start ()
	{
		ninja = GameObject.FindGameObjectWithTag ("Player").GetComponent<Ninja> ();
	}

	private void FixedUpdate ()
	{
		if (Vector3.Distance (transform.position, ninja.transform.position) <= distanceForActivation) {
			animator.SetTrigger ("Disappear");
			enabled = false;
		}
	}

	public override void WakeUp ()
	{
		base.WakeUp ();
		enabled = true;
	}
}
