/*
 * Loads the scene named in sceneName through the loading screen and logs an analytics event for
 * the button press.
 */
using UnityEngine;

public class HalloweenChallengeButton : MonoBehaviour {

	public string sceneName = "Halloween";

	public void StartChallenge()
    {
        LoadingScreen.instance.Activate(sceneName);

		InfiniteAnalyticsManager.RegisterGameTimeEvent ("Halloween Challenge Button Pressed");
    }
}
