/*
 * Base for exit screen pieces that appear after a delay at an offset from a given position;
 * subclasses override BecomeVisible to add conditions.
 */
using UnityEngine;

public class ExitScreenItem : MonoBehaviour{
	
	public float delay;
	public Vector3 offset;
	
	private Vector3 cameraPosition;
	
	public virtual void Activate(Vector3 basePosition){
		cameraPosition=basePosition;
		Invoke("BecomeVisible",delay);
	}
	
	protected virtual void BecomeVisible(){
		gameObject.SetActive(true);
		transform.position=cameraPosition+offset;
	}
}
