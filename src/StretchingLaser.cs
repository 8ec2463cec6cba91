/*
 * Each physics step, casts rays along two points' right axes and stretches this object's X scale
 * to span both hits plus a margin, centred between them; if either ray misses, nothing changes.
 */
using UnityEngine;

public class StretchingLaser : MonoBehaviour 
{	
	public Transform castPointOne;
	public Transform castPointTwo;
	public LayerMask layers;
	
	public float margin;
	
	/*** MonoBehaviour Messages ***/
	
	void FixedUpdate () 
	{
		Vector2? hitPointOne = HitPoint(castPointOne);
		
		if (hitPointOne == null)
			return;
			
		Vector2? hitPointTwo = HitPoint(castPointTwo);
		
		if (hitPointTwo == null)
			return;
			
		float distance = Vector2.Distance(hitPointOne.Value, hitPointTwo.Value) + margin;
		
		transform.localScale = new Vector3(distance, transform.localScale.y, transform.localScale.z);
		transform.position = (hitPointOne.Value + hitPointTwo.Value) * 0.5f;
	}
	
	
	Vector2? HitPoint(Transform castPoint)
	{
		// Rays reach 40 units and hit only the given layers.
		RaycastHit2D hit = Physics2D.Raycast(castPoint.position, castPoint.right, 40f, layers);
		
		if (hit)
			return hit.point;
		else
			return null;
	}
}
