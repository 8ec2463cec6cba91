/*
 * Plays playEvent when a collider stays in the trigger, and plays stopEvent once no stay callback
 * has come for 0.1 seconds. Each stay restarts a delayed DisableSound, and ninjaWasOnArea makes
 * each event fire only on the change. The Enable and Disable signals switch both the collider and
 * this component.
 */
using UnityEngine;

public class SoundTriggerArea : MonoBehaviour 
{
	public GameObject soundParent;
	public string playEvent;
	public string stopEvent;
	bool ninjaWasOnArea;
	static float disableDelay = 0.1f;
	
	void OnTriggerStay2D(Collider2D other)
	{
		if(!ninjaWasOnArea)
		{
			if(soundParent)
				SoundManager.PlayParentedSound(playEvent, soundParent);
			else
				SoundManager.PlaySound(playEvent);
		}
		ninjaWasOnArea = true;
		// Cancelling first keeps only one pending DisableSound, so the stop is pushed back on
		// every physics step while something stays inside.
		CancelInvoke("DisableSound");
		Invoke("DisableSound", disableDelay);
	}
	
	void DisableSound()
	{
		if(ninjaWasOnArea)
		{
			if(soundParent)
				SoundManager.PlayParentedSound(stopEvent, soundParent);
			else
				SoundManager.PlaySound(stopEvent);
		}
		ninjaWasOnArea = false;
	}
	
	[Signal]
	void Enable()
	{
		GetComponent<Collider2D>().enabled = true;
		enabled = true;
	}
	
	[Signal]
	void Disable()
	{
		GetComponent<Collider2D>().enabled = false;
		enabled = false;
	}
}
