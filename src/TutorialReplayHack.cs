/*
 * Loads the forest scene through the loading screen, sets music to play on start, and turns off
 * the tagged event system to block input meanwhile.
 */
using UnityEngine;

public class TutorialReplayHack : MonoBehaviour
{
    private GameObject eventSystem;
    public string forestName = "Forest";
    void Start()
    {
        eventSystem = GameObject.FindGameObjectWithTag("Event System");
    }

    public void EnterForest()
    {
        BackgroundRandomizer.ActivatePlayMusicOnStart();
        LoadingScreen.instance.Activate(forestName);
        eventSystem.SetActive(false);
    }
}
