/*
 * Marks an entering climber to leave when its path ends. If an animator is set, it also holds that
 * animator's Spawning flag on for 0.1 seconds.
 */
using UnityEngine;
using System.Collections;

public class ClimberExit : MonoBehaviour{
	public Animator animator;

	void OnTriggerEnter2D(Collider2D other){
		Climber climber=other.GetComponent<Climber>();
		if (!climber){return;}
		climber.PrepareForExit();
		if (!animator){return;}
		animator.SetBool("Spawning", true );
		Invoke ("StopMouthOpen", 0.1f);
	}

	void StopMouthOpen(){
		animator.SetBool("Spawning", false);
	}
}
