using UnityEngine;

public class ExitMapButton : ExitScreenItem {
	
	public int requiredLevel=4;
	
	static string mapLevelName="Map";
	
	/// <summary>
	/// Stays hidden until the highest passed level reaches requiredLevel, 4 by default.
	/// </summary>
	public override void Activate (Vector3 basePosition)
	{
		// only appears in game after passing a certain number of levels
		int highestPassedLevel=DataManager.GetHighestPassedLevel();
		if(highestPassedLevel>=requiredLevel){
			base.Activate (basePosition);
		}	
		
	}
	
	void OnMouseDown(){
		
		// The level is marked passed before leaving.
		LevelManager.PassLevel(Application.loadedLevel);
		
		// the level select screen resides in the level select scene
		LoadingScreen loadingScreen = LoadingScreen.instance;
		if(loadingScreen){
			loadingScreen.ActivateToMap();	
		} else {
			// Without a loading screen the map scene is loaded directly and the method returns
			// before disabling.
			Application.LoadLevel(mapLevelName);
			return;
		}
		
		
		
		enabled=false;
	}
}
