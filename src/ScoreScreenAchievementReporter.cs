/*
 * Reports the run's achievements through the data manager, on Start when activateOnStart is set or
 * when called.
 */
using UnityEngine;

public class ScoreScreenAchievementReporter : MonoBehaviour
{
    public bool activateOnStart;

    void Start()
    {
        if (activateOnStart)
        {
            ReportRunAchievements();
        }
    }

    public void ReportRunAchievements()
    {
        InfiniteDataManager.ReportRunAchievements();
    }
}
