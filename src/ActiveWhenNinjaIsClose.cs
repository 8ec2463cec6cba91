/*
 * Base for behaviours whose physics-step work runs only while the player-tagged Ninja is within
 * 300 units; subclasses put that work in ChildFixedUpdate.
 */
using UnityEngine;

public abstract class ActiveWhenNinjaIsClose : MonoBehaviour
{
	protected Ninja ninja;
	
	private static float maxDistance = 300f;

	public virtual void Start ()
	{
		GameObject checkForNinja = GameObject.FindGameObjectWithTag("Player");

		if (checkForNinja)
			ninja = checkForNinja.GetComponent<Ninja>();
	}
	
	void FixedUpdate ()
	{
		// With no Ninja found, the distance check is skipped and the child update runs every step.
		if (ninja && Vector3.Distance(ninja.transform.position, transform.position) > maxDistance)
			return;

		ChildFixedUpdate();
	}

	protected abstract void ChildFixedUpdate();
}
