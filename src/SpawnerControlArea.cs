/*
 * Reports whether any collider has stayed in this trigger recently. Each stay callback stores the
 * collider and refreshes a five-step countdown. FixedUpdate runs the countdown down and clears the
 * collider when it reaches zero.
 */
using UnityEngine;

public class SpawnerControlArea : MonoBehaviour
{
	Collider2D ninja;
	int delayForNinjaReset;

	void OnTriggerStay2D(Collider2D other)
	{
		ninja = other;
		delayForNinjaReset = 5;
	}

	void FixedUpdate()
	{
		// Trace: once stays stop, the counter goes 5 to 0 over five steps and clears the collider
		// at 0. The next step takes it to -1, and it then idles until another stay.
		if (delayForNinjaReset < 0)
			return;
		delayForNinjaReset--;
		
		if (delayForNinjaReset < 1)
			ninja = null;
	}
	
	public bool Occupied
	{
		get
		{
			return (bool)(ninja);
		}
	}
	
	void OnDrawGizmos() 
	{
		if (!transform.parent)
			return;
		
		Gizmos.color = Color.red;
		Gizmos.DrawLine(transform.position, transform.parent.position);
    }
}
