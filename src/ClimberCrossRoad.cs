/*
 * Queues primaryPath on any climber that enters the trigger. The ChangePath signal swaps the
 * primary and alternate paths, so later climbers take the other route.
 */
using UnityEngine;
using System.Collections;

public class ClimberCrossRoad : MonoBehaviour{
	public ClimberPath primaryPath;
	public ClimberPath alternatePath;

	protected virtual void OnTriggerEnter2D(Collider2D other){
		Climber climber=other.GetComponent<Climber> ();
		if (climber){
			climber.SetNextPath (primaryPath);
			return;
		}
	}

	[Signal]
	void ChangePath(){
		ClimberPath newAlternate=primaryPath;
		primaryPath=alternatePath;
		alternatePath=newAlternate;
	}
}
