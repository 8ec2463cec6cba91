/*
 * Tells a dragon it has hit the water when one of its child colliders enters; the dragon ignores
 * this unless it is attacking.
 */
using UnityEngine;

public class ToxicDragonEnterWater : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D other)
	{
		Transform root = other.transform.parent;
		if (!root)
			return;
		ToxicDragon dragon = root.GetComponent<ToxicDragon>();
		
		if (dragon)
			dragon.EnterWaterSplash();
	}
}
