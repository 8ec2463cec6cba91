/*
 * Game Center backend for AchievementGateway. On Start it registers as the shared instance and
 * turns on the default completion banner. It shows achievements through Unity's Social API and
 * reports progress after remapping the IDs.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms.GameCenter;

public class GameCenterAchievementsGateway : AchievementGateway
{
    protected override void Start()
    {
        base.Start();
        GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
    }

    public override void HandleShowAchievementsUI()
    {
        Social.ShowAchievementsUI();
    }

    public override void HandleReportProgress(string achievementID, double progress)
    {
        // IDs go through the leaderboard gateway's mapping before reporting; the callback only
        // logs success or failure.
        achievementID = GameCenterLeaderboardGateway.GetRealLeaderboardID(achievementID);
        Social.ReportProgress(achievementID, progress, (bool result) => {
            Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
        });
    }
}
