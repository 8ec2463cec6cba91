/*
 * Base for platform leaderboard services. Start stores this component as the static instance,
 * keeps its object across scene loads and authenticates, logging the result. The static helpers
 * forward to that instance and do nothing, or return false, when none is set.
 */
using System;
using UnityEngine;

public abstract class LeaderboardGateway : MonoBehaviour
{
    public static LeaderboardGateway instance;

	public delegate void LeaderboardRequestCallBack(LeaderboardInfo result);
    public delegate void SuccessCallBack(bool result);
    static SuccessCallBack um;

	public abstract void RequestLeaderboard (string leaderboardId, int entryCount, LeaderboardRequestCallBack callback);

	public abstract void HandleShowLeaderboardUI (String leaderboardId);

	public abstract void Authenticate(SuccessCallBack callback);

    public abstract void HandleReportScore (string leaderboardId, long time, SuccessCallBack callback);

    public abstract bool HandleIsAuthenticated();

    void Start()
    {
        DontDestroyOnLoad(gameObject);
        instance = this;
        Authenticate((bool result) =>
        {
            if(result)
            {
                print("Authentication successful");
            }
            else
            {
                print("Authentication failed.");
            }
        });
    }

    public static void ReportScore(string leaderboardId, long time, SuccessCallBack callback)
    {
        if (!instance)
        {
            // With no instance the callback is never called, so callers must not wait on it.
            return;
        }
        instance.HandleReportScore(leaderboardId, time, (bool result) => {
            callback(result);
        });
    }
	
	public static void ShowLeaderboardUI(string leaderboardId) {
		if (!instance) {
			return;
		}
		instance.HandleShowLeaderboardUI(leaderboardId);
	}

	public static bool IsAuthenticated() {
		if (!instance) {
			// Returns false before any gateway's Start has run.
			return false;
		}
		return instance.HandleIsAuthenticated ();
	}
}
