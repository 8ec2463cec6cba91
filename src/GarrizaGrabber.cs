/*
 * While patrolling enemies are inside this trigger, parents them to a given transform, and
 * restores a previous parent when they leave.
 */
using UnityEngine;
using System.Collections.Generic;

public class GarrizaGrabber : MonoBehaviour 
{    
    public Transform newParent;

	private Transform oldParent;
	private List<PatrollingEnemy> occupants;
	
	/*** MonoBehaviours Messages ***/		
	
	void Start ()
	{
		occupants = new List<PatrollingEnemy>();
	}
	
	
	void OnTriggerEnter2D (Collider2D other) 
	{
		PatrollingEnemy enemy = other.GetComponent<PatrollingEnemy>();
		
		if (enemy)
		{
			// One previous parent is stored, so each exit restores whichever parent the latest
			// entry recorded.
			oldParent = enemy.transform.parent;
			enemy.transform.parent = newParent;
			occupants.Add(enemy);
		}
	}
	
	
	void OnTriggerExit2D (Collider2D other) 
	{
		PatrollingEnemy enemy = other.GetComponent<PatrollingEnemy>();
		
		if (enemy)
		{
			enemy.transform.parent = oldParent;
			occupants.Remove(enemy);
		}
	}
}
