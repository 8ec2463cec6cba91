/*
 * On click, records the current level as passed and loads the scene with the next build index,
 * through the loading screen when one exists.
 */
using UnityEngine;

public class OpenSurveyScene : MonoBehaviour {

	void OnMouseDown(){
		LevelManager.PassLevel(Application.loadedLevel);
		LoadingScreen loadingScreen = LoadingScreen.instance;
		if(loadingScreen){
			loadingScreen.Activate(Application.loadedLevel+1);
		} else {
			Application.LoadLevel(Application.loadedLevel+1);
		}
		
		enabled=false;
	}	
}
