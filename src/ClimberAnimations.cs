/*
 * On each physics step, sets the climber's Dead animator flag once it is dying or being attacked.
 * The flag is never cleared here.
 */
using UnityEngine;
using System.Collections;

public class ClimberAnimations : MonoBehaviour{
	public Climber climber;

	void FixedUpdate(){
		if (climber.Dying||climber.BeingAttacked){
			climber.animator.SetBool("Dead",true);
		}
	}
}
