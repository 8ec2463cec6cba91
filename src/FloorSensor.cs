/*
 * Counts colliders inside this trigger; FloorAhead is true while at least one overlaps.
 */
using UnityEngine;

public class FloorSensor : MonoBehaviour {

	private int floorCount;

	void OnTriggerEnter2D(Collider2D other) {
		floorCount++;
	}
	
	void OnTriggerExit2D(Collider2D other) {
		floorCount--;
	}
	
	public bool FloorAhead {
		get { return floorCount > 0f; }
	}
}
