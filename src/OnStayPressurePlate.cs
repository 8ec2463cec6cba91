/*
 * Fires every listed signal on each physics step that something stays in this trigger.
 */
using UnityEngine;

public class OnStayPressurePlate : MonoBehaviour 
{
	public Signal[] signals;
	
	/*** MonoBehaviour Messages ***/	
	
	void OnTriggerStay2D (Collider2D other)
	{
		for (int i = 0; i < signals.Length; ++i)
			signals[i].Invoke();
	}
}
