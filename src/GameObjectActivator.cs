/*
 * Hides all target objects on wake and shows them again after a delay once anything enters this
 * trigger.
 */
using UnityEngine;

public class GameObjectActivator : MonoBehaviour 
{
	public GameObject[] targets;
	public float activationDelay;

	/*** MonoBehaviour Messages ***/
	
	void Awake ()
	{
		ToggleTargets(false);
	}
	
	void OnTriggerEnter2D (Collider2D other) 
	{
		// Every entry schedules its own activation.
		Invoke("Activate", activationDelay);
	}
	
	/*** Private Methods ***/
	
	void Activate ()
	{
		ToggleTargets(true);
	}
	
	
	void ToggleTargets (bool value)
	{
		for (int i = 0; i < targets.Length; ++i)
			targets[i].SetActive(value);
	}
}
