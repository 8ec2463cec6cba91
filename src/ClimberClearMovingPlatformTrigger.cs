/*
 * Makes any climber that enters this trigger stop being carried by its moving platform.
 */
using UnityEngine;
using System.Collections;

public class ClimberClearMovingPlatformTrigger : MonoBehaviour{
	void OnTriggerEnter2D(Collider2D other){
		Climber climber=other.GetComponent<Climber>();
		if (climber) {
			climber.ExitMovingPlatform() ;
		}
	}
}
