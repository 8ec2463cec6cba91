/*
 * Copies this trigger's invert flags onto an entering climber. It sets the flags directly, without
 * the follow-object rotation reset that SetInverts does.
 */
using UnityEngine;
using System.Collections;

public class ClimberCrossRoadWithInverts : MonoBehaviour{
	public bool invertX;
	public bool invertY;

	void OnTriggerEnter2D(Collider2D other){
		Climber climber=other.GetComponent<Climber> ();
		if (climber){
			climber.invertX=invertX;
			climber.invertY=invertY;
		}
	}
}
