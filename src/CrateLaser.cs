/*
 * Once crateEdge is at or below yThresholdPoint, each physics step stretches the laser to span
 * from laserStartPoint to crateEdge.
 */
using UnityEngine;

public class CrateLaser : MonoBehaviour {
	public Transform crateEdge;
	public Transform laserStartPoint;
	public Transform yThresholdPoint;
	public Laser laser;
	
	void FixedUpdate () {
		if (crateEdge.position.y > yThresholdPoint.position.y) {
			return;
		}
		// For example, a start at x 0 and an edge at x 4 put the laser's center at 2 with an x
		// scale of 4.
		float midPointX = (laserStartPoint.position.x + crateEdge.position.x) * 0.5f;
		laser.transform.position = new Vector3 (midPointX, laser.transform.position.y, laser.transform.position.z);

		float width = Mathf.Abs (crateEdge.position.x - laserStartPoint.position.x);
		laser.transform.localScale = new Vector3 (width, laser.transform.localScale.y, laser.transform.localScale.z);
	}
}
