using UnityEngine;

/// <summary>
/// Despite the name, this goes to the map screen.
/// </summary>
public class NextLevel : MonoBehaviour {
	
	static string mapLevelName="Map";
	
	void OnMouseDown(){
		LevelManager.PassLevel(Application.loadedLevel);
		// the level select screen resides in the level select scene
		LoadingScreen loadingScreen = LoadingScreen.instance;
		if(loadingScreen){
			loadingScreen.ActivateToMap();
		} else {
			Application.LoadLevel(mapLevelName);
		}
		
		enabled=false;
	}
}
