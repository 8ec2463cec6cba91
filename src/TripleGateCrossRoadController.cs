/*
 * Each physics step, sets the crossroad's primary path to the path of the first gate still closed,
 * or to the last path once all gates are open.
 */
using UnityEngine;

public class TripleGateCrossRoadController : MonoBehaviour 
{
	public ClimberCrossRoad crossRoad;
	public ClimberPath[] paths;
	public KeyGate[] gates;

	/*** MonoBehaviour Messages ***/
	
	void FixedUpdate () 
	{
		for (int i = 0; i < gates.Length; ++i)
		{
			if (!GateOpen(gates[i]))
			{
				crossRoad.primaryPath = paths[i];
				return;
			}
		}
		
		crossRoad.primaryPath = paths[paths.Length-1];
	}
	
	bool GateOpen(KeyGate keyGate)
	{
		// A gate counts as open once its collider is disabled.
		return !keyGate.GetComponent<Collider2D>().enabled;
	}
}
