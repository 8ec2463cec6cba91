/*
 * Raises toxic waste in stages. Each RiseHigher signal picks the next curve in motions and enables
 * the component. The component then scales the Y axis by that curve every physics step until the
 * curve ends, and signals past the last curve are ignored.
 */
using UnityEngine;

public class ToxicWasteRiser : MonoBehaviour {
	
	private CurveTicker scaleMotion;
	
	public CurveTicker[] motions;
	
	public Transform waves;
	public Transform wavesPosition;
	
	private float startYScale;
	
	private Vector3 startPosition;
	
	/// <summary>
	/// Starts at -1 so the first signal selects index 0.
	/// </summary>
	private int nextMotionIndex=-1;
	
	void Start () {
		startYScale=transform.localScale.y;
		startPosition=transform.position;
		// Detached so the waves follow wavesPosition without taking on this object's scaling.
		waves.parent=null;
	}
	
	void FixedUpdate () {
		float newYScale=scaleMotion.Value*startYScale;
		transform.localScale= new Vector3(transform.localScale.x, newYScale, transform.localScale.z);
		
		float yDis = newYScale-startYScale;
		// The object moves along its up axis by 0.005 per unit of scale change: from 100 to 140,
		// it shifts 0.2.
		transform.position=startPosition+transform.up*yDis*0.005f;
		
		scaleMotion.Tick();
		
		waves.position=wavesPosition.position;
		
		if(scaleMotion.Off)enabled=false;
		
	}
	
	[Signal]
	void RiseHigher(){
		nextMotionIndex++;
		if(nextMotionIndex>=motions.Length)return;
		
		scaleMotion=motions[nextMotionIndex];
			enabled=true;
	}
}
