/*
 * Abstract singleton base for achievement backends. The concrete subclass placed in a scene makes
 * itself the shared instance in Start and survives scene loads. The static calls forward to that
 * instance and do nothing until one has started.
 */
using UnityEngine;

public abstract class AchievementGateway : MonoBehaviour
{
    public static AchievementGateway instance;

    protected virtual void Start()
    {
        DontDestroyOnLoad(gameObject);
        instance = this;
    }

    public static void ShowAchievementsUI()
    {
        // A call made before any gateway's Start has run is dropped, not queued.
        if (!instance)
        {
            return;
        }
        instance.HandleShowAchievementsUI();
    }

	public abstract void HandleShowAchievementsUI();

	public static void ReportProgress(string achievementID, double progress)
    {
        if (!instance)
        {
            return;
        }
        instance.HandleReportProgress(achievementID, progress);
    }

    public abstract void HandleReportProgress(string achievementID, double progress);
}
