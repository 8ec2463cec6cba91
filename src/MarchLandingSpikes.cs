/*
 * Spikes that ignore repeat entries by the same collider and run the base kill only on every other
 * new collider.
 */
using UnityEngine;

public class MarchLandingSpikes : Spikes 
{
	private Collider2D previousTarget;
	private bool kill;
	
	/*** MonoBehaviour Messages ***/
	
	protected override void OnTriggerEnter2D (Collider2D other) 
	{	
		if (other == previousTarget)
			return;
			
		previousTarget = other;
		kill = !kill;
		
		if (!kill)
			return;
		
		base.OnTriggerEnter2D(other);
	}
}
