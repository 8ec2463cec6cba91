/*
 * Opens the configured URL, or returns to the map through the shared loading screen.
 */
using UnityEngine;

public class BetaSurvey : MonoBehaviour
{
    public string url;

    public void OpenURL()
    {
        Application.OpenURL(url);
    }

	public void BackToMap(){
		LoadingScreen.instance.ActivateToMap();
	}
}
