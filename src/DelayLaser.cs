/*
 * Switches a laser off or on after a delay when signalled, by setting the Animator's Death flag
 * and enabling or disabling any attached 2D collider.
 */
using UnityEngine;

public class DelayLaser : MonoBehaviour 
{
	public bool startOn = true;	
	public float disableDelay;
	public float enableDelay;

	private Animator animator;
	private Spikes spikes;
	
	/*** MonoBehaviour Messages ***/
	
	void Awake ()
	{
		animator = GetComponent<Animator>();
		
		if (!startOn)
			HandleDisabling();
	}
	
	/*** Signals ***/
	
	[Signal]
	void DisableLaser()
	{
		// Drops any pending switch, so only the latest signal takes effect.
		CancelInvoke();
		Invoke("HandleDisabling", disableDelay);
	}
	
	
	void HandleDisabling()
	{
		animator.SetBool("Death", true);
		
		if (GetComponent<Collider2D>())
			GetComponent<Collider2D>().enabled = false;
	}
	
	
	[Signal]
	void EnableLaser()
	{
		CancelInvoke();
		Invoke("HandleEnabling", enableDelay);
	}
	
	
	void HandleEnabling()
	{
		animator.SetBool("Death", false);
		
		if (GetComponent<Collider2D>())
			GetComponent<Collider2D>().enabled = true;
	}
}
