/*
 * Stops a dragon, zeroing its velocity and making it kinematic, when one of its child colliders
 * enters this trigger.
 */
using UnityEngine;

public class ToxicDragonDepthStopper : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D other)
	{
		ToxicDragon dragon = null;
		
		if (other.transform.parent)
			dragon = other.transform.parent.GetComponent<ToxicDragon>();
		
		if (dragon)
			dragon.Stop();
	}
}
