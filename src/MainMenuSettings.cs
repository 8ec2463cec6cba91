/*
 * Main menu actions: starts the tutorial scene through the loading screen, or opens the social
 * gateway's leaderboard or achievements UI.
 */
using UnityEngine;

public class MainMenuSettings : MonoBehaviour
{
    public GameObject eventSystem;
    public string tutorialSceneName = "Tutorial";

    public void StartTutorial()
    {
        // The event system is turned off first so no further menu input is taken while the
        // tutorial loads.
        eventSystem.SetActive(false);
        LoadingScreen.instance.Activate(tutorialSceneName);
    }

    public void ShowLeaderboards()
    {
        InfiniteSocialGateway.Instance.ShowLeaderboardUI();
    }

    public void ShowAchievements()
    {
        InfiniteSocialGateway.Instance.ShowAchievementsUI();
    }
}
