/*
 * Runs only when map info from a previous scene is present. It places the map and the shadow bug
 * for the previous level, discards the info and runs the intro move. Map input stays disabled
 * until the intro curve finishes; without map info, input keeps its default state.
 */
using UnityEngine;

public class MapManager : MonoBehaviour {

	public SequenceManager sequenceManager;
	public MapBase mapBase;
	public MapInputManager mapInputManager;
	public MapShadowBug shadowBug;
	
	private MapInfo mapInfo;
	private bool introMoveStarted;

	private void Start() {
		GameObject mapInfoObject = GameObject.FindGameObjectWithTag("Map Info");
		
		if (!mapInfoObject)
			return;
		
		mapInfo = mapInfoObject.GetComponent<MapInfo>();
		
		mapInputManager.enabled = false;
		
		ShadowBugPositions shadowBugStarts = sequenceManager.GetShadowBugPositions(mapInfo.previousLevel);
		
		mapBase.MoveToPosition(shadowBugStarts.start.position);
		shadowBug.MoveTo(shadowBugStarts.target.position);
		
		Destroy(mapInfoObject);
		
		mapBase.IntroMoveTowards(shadowBugStarts.target.position);
		introMoveStarted = true;
	}
	
	private void FixedUpdate() {
		if (introMoveStarted && mapBase.introMotion.Off) {
			introMoveStarted = false;
			mapInputManager.enabled = true;
		}
	}
}
