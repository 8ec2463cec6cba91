/*
 * Stretches this object each physics step between the moving top and the position the bottom had
 * at start.
 */
using UnityEngine;

public class ScalingWaste : MonoBehaviour {
	
	public Transform top;
	public Transform bottom;
	
	private Vector3 bottomPosition;
	
	
	void Start(){
		bottomPosition=bottom.position;
	}
	void FixedUpdate () {
		// Centred at the midpoint, its Y scale becomes the length of top minus bottom along its
		// own up axis. With the top 4 units straight above, the scale is 4.
		transform.position=(top.position+ bottomPosition)*0.5f;
		float newScale =Vector3.Project(top.position- bottomPosition, transform.up).magnitude;
		transform.localScale=new Vector3(transform.localScale.x, newScale, transform.localScale.z);
	}
}
