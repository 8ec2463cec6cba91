/*
 * Turns every Collider2D on this object and its descendants on only while the Player-tagged Ninja
 * is within activationDistance. Start gathers them recursively and disables them.
 */
using UnityEngine;
using System.Collections.Generic;

public class ColliderActivationController : MonoBehaviour
{
	public float activationDistance = 15;

	private bool activated = false;

	List<Collider2D> colliders;
	Ninja ninja;

	void Start () 
	{
		colliders = new List<Collider2D>();
		AddCollider(transform);
		ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
		ToggleColliders(false);
	}

	void FixedUpdate ()
	{
		bool shouldActivate = Vector3.Distance(ninja.transform.position, transform.position) <= activationDistance;
		// Colliders are toggled only when the in-range state changes, not on every step.
		if (activated)
		{
			if (!shouldActivate)
			{
				ToggleColliders(false);
				activated = false;
			}
		}
		else
		{
			if (shouldActivate)
			{
				ToggleColliders(true);
				activated = true;
			}
		}
	}

	void ToggleColliders(bool value)
	{
		for (int index = 0; index < colliders.Count; index ++)
		{
			colliders[index].enabled = value;
		}
	}

	void AddCollider(Transform target)
	{
		foreach(Transform child in target)
		{
			AddCollider(child);
		}
		if (target.GetComponent<Collider2D>())
		{
			colliders.Add(target.GetComponent<Collider2D>());
		}
	}
}
