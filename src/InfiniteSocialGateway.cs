/*
 * Abstract base for a single persistent gateway to the platform's social service through Unity's
 * Social API, reporting scores and achievements and showing their UI. Awake keeps the first
 * instance across scene loads, starts authentication, and has the subclass fill the leaderboard
 * and achievement id maps from the scene's InfiniteSocialIds. The static ReportScore and
 * ReportAchievement do nothing until an instance exists, then translate the in-game id to the
 * platform id before calling Social.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public abstract class InfiniteSocialGateway : MonoBehaviour
{
    protected static InfiniteSocialGateway instance;

    protected Dictionary<string, string> leaderboardIds;

    protected Dictionary<string, string> achievementIds;

    public static InfiniteSocialGateway Instance
    {
        get
        {
            return instance;
        }
    }

    public delegate void SuccessCallBack(bool result);

    protected abstract void HandleShowLeaderboardUI(string leaderboardId);

    protected abstract void PopulateIds(InfiniteSocialIds ids);

    /// <summary>
    /// The indexer throws KeyNotFoundException for an in-game id that PopulateIds did not add.
    /// </summary>
    protected string GetLeaderboardId(string inGameId)
    {
        return leaderboardIds[inGameId];
    }

    private string GetAchievementId(string inGameId)
    {
        return achievementIds[inGameId];
    }

    protected virtual void Awake()
    {
        // Kept across scene loads; a gateway made by a later load of its scene goes, and the
        // first one keeps serving.
        if (instance)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        instance = this;

        // Authentication is only started here; the id maps below are filled without waiting for
        // its result.
        this.Authenticate (delegate(bool result)
        {
            if (result) 
            {
                print("Authentication successful");
            }
            else
            {
                print("Authentication failed.");
            }
        });

        // Maps are created before PopulateIds so the subclass can add to them; FindObjectOfType
        // returns null if no InfiniteSocialIds is in the scene.
        leaderboardIds = new Dictionary<string, string> ();
        achievementIds = new Dictionary<string, string> ();
        InfiniteSocialIds infiniteSocialIds = FindObjectOfType<InfiniteSocialIds> ();
        PopulateIds (infiniteSocialIds);
    }

    public void Authenticate(SuccessCallBack callback)
    {
            Social.localUser.Authenticate(delegate(bool result)
                {
                    callback(result);
                }); 
    }

    public static void ReportScore(string leaderboardId, long score)
    {
        if (!Instance)
        {
            return;
        }

        Instance.HandleReportScore(leaderboardId, score);
    }

    public static void ReportAchievement(string achievementId)
    {
        if (!Instance)
        {
            return;
        }

        Instance.HandleReportAchievement(achievementId);
    }

    private void HandleReportScore(string leaderboardId, long score)
    {
        Social.ReportScore(score, GetLeaderboardId(leaderboardId), delegate(bool result)
            {
                Debug.Log(result ? "Reported score for leaderboard" : "Failed to report score for leaderboard");
            });
    }

    private void HandleReportAchievement(string achievementId)
    {
        // Progress 100 reports the achievement as fully completed.
        Social.ReportProgress(GetAchievementId(achievementId), 100d, delegate(bool result)
            {
                Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
            });
    }

    public void ShowAchievementsUI()
    {
        Social.ShowAchievementsUI();
    }

    /// <summary>
    /// Resolves the in-game id here; the subclass decides how to open that board.
    /// </summary>
    public void ShowLeaderboardUI(string leaderboardId)
    {
        HandleShowLeaderboardUI(GetLeaderboardId(leaderboardId));
    }

    //For showing the default leaderboard
    public void ShowLeaderboardUI()
    {
        Social.ShowLeaderboardUI();
    }
}
