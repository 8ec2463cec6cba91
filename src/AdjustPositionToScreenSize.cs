/*
 * Places the object at a fraction of the screen, given by offset, converted to world space through
 * the main camera.
 */
using UnityEngine;

public class AdjustPositionToScreenSize : MonoBehaviour 
{
	public Vector2 offset;
	
	private Vector3 trueOffset;
	
	public bool activateOnAwake = true;
	
	void Start () 
	{
		if (activateOnAwake)
			SetPosition ();
	}
	
	public void SetPosition ()
	{
		trueOffset = new Vector3 (offset.x, offset.y);
		// Depth is the object's z distance from the camera, so the point lands on its own depth
		// plane; offset (0.5, 0.5) maps to screen centre.
		trueOffset = new Vector3 (trueOffset.x*Screen.width, trueOffset.y*Screen.height, transform.position.z - Camera.main.transform.position.z);
		
		transform.position = Camera.main.ScreenToWorldPoint (trueOffset);
	}
}
