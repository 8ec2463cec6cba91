/*
 * Moves this object by the map's x change each physics step, scaled by sensitivity: 0.5 makes a
 * layer trail at half the map's speed.
 */
using UnityEngine;

public class MapParallax : MonoBehaviour {
	
	public float sensitivity = 1;
	private MapBase map;
	private float previousMapX;

	private void Start() {
		map = GameObject.FindGameObjectWithTag("Map").GetComponent<MapBase>();
		previousMapX = map.transform.position.x;
	}
	
	private void FixedUpdate() {
		float distance = map.transform.position.x - previousMapX;
		transform.position += Vector3.right * distance * sensitivity;
		previousMapX = map.transform.position.x;
	}
}
