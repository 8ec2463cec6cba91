/*
 * Places the map's shadow bug marker at a given world position; MapManager calls it when the map
 * opens.
 */
using UnityEngine;

public class MapShadowBug : MonoBehaviour {

	public void MoveTo(Vector3 position) {
		transform.position = position;
	}
}
