/*
 * Removes any enemy entering this trigger, returning pooled enemies to their pool and destroying
 * the rest.
 */
using UnityEngine;

public class GarrizaExit : MonoBehaviour 
{
	/*** MonoBehaviour Messages ***/
	
	void OnTriggerEnter2D (Collider2D other) 
	{
		Enemy enemy = other.GetComponent<Enemy>();
		
		if (enemy)
		{
			if (enemy.pool)
				enemy.ResetForPool();
			else
				Destroy(enemy.gameObject);
		}
	}
}
