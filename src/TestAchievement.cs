/*
 * Reports the named achievement as complete, with progress 100, through the gateway.
 */
using UnityEngine;

public class TestAchievement : MonoBehaviour {
    public void Achieve(string achievement)
    {
        AchievementGateway.ReportProgress(achievement, 100);
    }
}
