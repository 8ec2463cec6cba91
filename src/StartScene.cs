/*
 * Opens the map after requiredLevelsForMap passed levels, otherwise the next level.
 */
using UnityEngine;

public class StartScene : MonoBehaviour 
{
	public int requiredLevelsForMap = 3;

	void Start()
	{
		int highestPassed = DataManager.GetHighestPassedLevel();

		if (highestPassed >= requiredLevelsForMap) 
		{
			LoadingScreen.instance.ActivateToMap();
		} 
		else 
		{
			// -1 loads level 1; 1 loads level 2.
			int levelToLoad = highestPassed == -1 ? 1 : highestPassed + 1;
			LoadingScreen.instance.Activate(levelToLoad);
		}

	}
}
