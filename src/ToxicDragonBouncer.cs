/*
 * Pushes a dragon entering this trigger with a fixed world-space impulse and rumbles the gate if
 * one is set. A Disable signal switches off the collider after disableDelay seconds.
 */
using UnityEngine;

public class ToxicDragonBouncer : MonoBehaviour
{
	public Vector2 force;
	public Animator gateAnimator;
	public Transform forceDirection;
	
	void OnTriggerEnter2D(Collider2D other)
	{
		// The ToxicDragon sits on the parent of the collider that enters, so colliders without a
		// parent are skipped.
		if (!other.transform.parent)
			return;
		ToxicDragon dragon = other.transform.parent.GetComponent<ToxicDragon>();
		if (dragon)
		{
			Helpers.AddImpulseForce(dragon.GetComponent<Rigidbody2D>(), force);
			if (gateAnimator)
				gateAnimator.SetTrigger("Rumble");
		}
	}
	
	public float disableDelay = 0.2f;
	[Signal]
	void Disable()
	{
		// The collider stays active for disableDelay seconds after the signal, so it can still
		// bounce a dragon during that time.
		Invoke("DisableReally", disableDelay);
	}
	
	void DisableReally()
	{
		GetComponent<Collider2D>().enabled = false;
	}
}
