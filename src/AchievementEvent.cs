/*
 * Reports the named achievement as fully complete, with progress 100, through the shared
 * achievement gateway.
 */
using UnityEngine;

public class AchievementEvent : MonoBehaviour
{
    public void ReportAchievement(string achievementName)
    {
        AchievementGateway.ReportProgress(achievementName, 100);
    }
}
