/*
 * Disables the hit box of any enemy entering this trigger and, if a floor collider is set, stops
 * it colliding with that enemy.
 */
using UnityEngine;

public class GarrizaHitBoxDisabler : MonoBehaviour
{
	public Collider2D floorCollider;
	
	/*** MonoBehaviour Messages ***/
	
	void OnTriggerEnter2D(Collider2D other) 
	{
		Enemy enemy = other.GetComponent<Enemy>();
		
		if (enemy)
		{
			enemy.DisableHitBox();
			
			if (floorCollider) 
				Physics2D.IgnoreCollision(floorCollider, other);
		}
	}
}
