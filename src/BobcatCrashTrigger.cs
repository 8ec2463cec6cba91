/*
 * When a body with a BobcatMover enters this trigger, plays an optional sound and adds
 * SplitOnDeath. It then removes every Collider2D from this object and all its descendants, so the
 * trigger cannot fire again.
 */
using UnityEngine;

public class BobcatCrashTrigger : MonoBehaviour 
{

	public Transform soundEffect;

	void OnTriggerEnter2D(Collider2D other)
	{
		if (other.GetComponent<BobcatMover>())
		{
			if (soundEffect)
			{
				Instantiate(soundEffect, transform.position, soundEffect.rotation);
			}
			
			gameObject.AddComponent<SplitOnDeath>();
			DestroyDescendantColliders(transform);
		}
	}
	
	void DestroyDescendantColliders(Transform target)
	{
		
		foreach(Collider2D collider in target.GetComponents<Collider2D>())
		{
			Destroy(collider);
		}
		
		foreach(Transform child in target)
		{
			DestroyDescendantColliders(child);
		}
	}
}
