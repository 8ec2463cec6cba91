/*
 * Switches a waste fall on and off in response to signals. Turning it on sets the animator's On
 * flag, enables the spikes' collider and plays the start sound 0.1 s later. Turning it off plays
 * the stop sound, clears the flag and disables the collider. A fall that does not start on has its
 * spikes disabled from the start.
 */
using UnityEngine;

public class Wastefall : MonoBehaviour{
	
	public Transform wastefallTransform;
	public float delayForStop;
	public string startSound;
	public string stopSound;
	public Animator animator;
	public bool startOn=false;
	public Spikes spikes;
	
	void Start(){
		if(startOn){
			StartWasteFall();
		} else if(spikes){
			spikes.GetComponent<Collider2D>().enabled=false;
		}
		
		// When the transform is vertically flipped, its Z position is negated.
		if(Helpers.IsTransformVerticallyFlipped(wastefallTransform)){
			wastefallTransform.position=new Vector3(wastefallTransform.position.x,
													wastefallTransform.position.y,
													-wastefallTransform.position.z);
		}
	}
	
	[Signal]
	void StartWasteFall(){
		
		Invoke ("StartSound",0.1f);
		animator.SetBool("On",true);
	
		if(spikes)spikes.GetComponent<Collider2D>().enabled=true;
		
	}
		
	void StartSound(){
		SoundManager.PlayParentedSound(startSound, gameObject);
	}

	[Signal]
	void StopWasteFall(){
		
		SoundManager.PlayParentedSound(stopSound, gameObject);
		animator.SetBool("On",false);
		
		if(spikes)spikes.GetComponent<Collider2D>().enabled=false;
		
	}
	
	[Signal]
	void StartAndStopWithDelay(){
		// All pending calls are cleared first, so an earlier delayed stop cannot cut the new run
		// short.
		CancelInvoke();
		StartWasteFall();
		Invoke("StopWasteFall",delayForStop);
	}
	
	public void StopInvokes(){
		// After cancelling, a fall configured to start on is switched back on.
		CancelInvoke();
		if(startOn)StartWasteFall();
	}
	
	
}
