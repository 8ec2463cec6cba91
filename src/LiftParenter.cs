/*
 * Parents one specific collider's transform to the lift while it is inside this trigger and moves
 * it to the scene root on exit.
 */
using UnityEngine;

public class LiftParenter : MonoBehaviour
{				
	public Transform lift;	
	public Collider2D targetCollider;
	
	/*** MonoBehaviour Messages ***/	
	
	void OnTriggerEnter2D (Collider2D other)
	{
		if (other == targetCollider)
			targetCollider.transform.parent = lift;
	}
	
	
	void OnTriggerExit2D (Collider2D other)
	{
		if (other == targetCollider)
			targetCollider.transform.parent = null;
	}
}
