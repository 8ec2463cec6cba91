/*
 * Runs a Unity Social play session for a challenge level: Start begins it and switches the death
 * screen into challenge mode. Once the result screen is active, Update sends the final score under
 * challengeValueKey, ends the session and disables itself so this happens only once.
 */
using UnityEngine;
using UnitySocial;
using System.Collections.Generic;

public class UnitySocialScoreChallenge : MonoBehaviour
{
    public string challengeValueKey = "pumpkinSliceChallenge";

    private GameObject resultScreen;

    void Start()
    {
        PlaySession.Begin();
        Debug.Log("Play Session started.");

        resultScreen = Camera.main.GetComponent<DeathScreen>().resultScreen;
        Camera.main.GetComponent<DeathScreen>().ActivateChallengeMode();
        Debug.Log("Challenge mode activated.");
    }

    void Update()
    {
        if (!resultScreen.activeSelf)
            return;

        int achievedScore = Camera.main.GetComponent<InfiniteScoreManager>().Score;

        Dictionary<string, float> value = new Dictionary<string, float>();
        value.Add(challengeValueKey, (float)achievedScore);
        PlaySession.SendEvent(value);
        PlaySession.End();

        Debug.Log("Challenge ended with score " + achievedScore);

        enabled = false;
    }
}
