/*
 * Implements LeaderboardGateway with Unity's Social API on Game Center, mapping every id through
 * GetRealLeaderboardID. RequestLeaderboard loads the scores and keeps up to entryCount of them,
 * plus the local user's own entry. It then resolves user ids to display names in a second
 * asynchronous load before calling back. Reporting, the UI and authentication pass straight
 * through to Social or GameCenterPlatform.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;
using UnityEngine.SocialPlatforms;

public class GameCenterLeaderboardGateway : LeaderboardGateway
{
	public static string GetRealLeaderboardID(string leaderboardId)
	{
		// For example, "forest run" becomes "FOREST_RUN_LIVE".
		return leaderboardId.Replace (" ", "_").ToUpper () + "_LIVE";
	}

    public override void HandleReportScore (string leaderboardId, long time, LeaderboardGateway.SuccessCallBack callback)
	{
        Social.ReportScore (time, GetRealLeaderboardID(leaderboardId), (bool result) =>
		{
			callback (result);
		});
	}

	public override void RequestLeaderboard (string leaderboardId, int entryCount, LeaderboardGateway.LeaderboardRequestCallBack callback)
	{
		var myLeaderboard = Social.CreateLeaderboard ();
		myLeaderboard.id = GetRealLeaderboardID(leaderboardId);

		// The callback is fired with the leaderboard scores.
        myLeaderboard.LoadScores(success =>
        {
            Debug.Log("With object received " + myLeaderboard.scores.Length + " scores");
            var info = new LeaderboardInfo();
            string myID = Social.localUser.id;
            if (myLeaderboard.scores.Length > 0)
            {
                Debug.Log("Gateway received " + myLeaderboard.scores.Length + " scores from " + myLeaderboard.scores[0].leaderboardID);
                int i = 0;
                foreach (var score in myLeaderboard.scores)
                {
                    print(score.rank + " rank, value " + score.value + ", i: " + i);
                    if (i < entryCount)
                    {
                        print("Adding entry");
                        // PlayerName holds the user id at this point; the LoadUsers step below
                        // swaps it for a display name.
                        info.AddLeaderBoardEntry(score.rank, score.userID, score.value);
                    }
                    i++;

                    // Selfcheck
                    if (score.userID == myID)
                    {
                        // The player's own entry is recorded even beyond entryCount, using the
                        // local user's name directly.
                        info.SetPlayerEntry(new LeaderboardEntry(score.rank, Social.localUser.userName, score.value));
                    }
                }
            }
            else
            {
                Debug.Log("No scores have been loaded.");
            }

            var userList = new List<string>();
            for (int i = 0; i < info.Entries.Count; i++)
            {
                userList.Add(info.Entries[i].PlayerName);
            }

            var realInfo = new LeaderboardInfo();
            Social.LoadUsers(userList.ToArray(), result =>
            {
                for (int i = 0; i < result.Length; i++)
                {
                    // Entries and loaded users are paired by index, so this relies on LoadUsers
                    // keeping the order of the requested ids.
                    realInfo.AddLeaderBoardEntry(info.Entries[i].Rank, result[i].userName, info.Entries[i].Time);
                }

                // PlayerEntry stays null when the local user's id was not among the loaded scores.
                realInfo.SetPlayerEntry(info.PlayerEntry);

                callback(realInfo);
            });
        });
	}

	public override void HandleShowLeaderboardUI (String leaderboardId){
		// Opens the native Game Center view for all-time scores.
		GameCenterPlatform.ShowLeaderboardUI (GetRealLeaderboardID(leaderboardId),TimeScope.AllTime);
	}

	public override void Authenticate(LeaderboardGateway.SuccessCallBack callback) {
		Social.localUser.Authenticate((bool result) =>
        {
            callback(result);
        });
    }

    public override bool HandleIsAuthenticated() {
        return Social.localUser.authenticated;
    }
}
