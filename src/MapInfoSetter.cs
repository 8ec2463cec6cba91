/*
 * Overrides the surviving map info's previous level with this scene's map position index. Does
 * nothing when no such object exists.
 */
using UnityEngine;

public class MapInfoSetter : MonoBehaviour {

	public int mapPositionIndex = 2;

	private void Start() {
		GameObject mapInfoObject = GameObject.FindGameObjectWithTag("Map Info");
		
		if (!mapInfoObject)
			return;
		MapInfo info = mapInfoObject.GetComponent<MapInfo>();
		info.previousLevel = mapPositionIndex;
	}
}
