/*
 * Static helpers that build the parameter dictionary for each game analytics event and post it
 * through AnalyticsGateway.instance. Each one returns without posting when no gateway has started.
 */
using System.Collections.Generic;
using UnityEngine;

public static class AnalyticsEvents
{
    /// <summary>
    /// Reads the static instance field, which the gateway sets only at the end of its Start.
    /// </summary>
    static bool NoGateway
    {
        get
        {
            if (AnalyticsGateway.instance == null)
            {
                return true;
            }
            return false;
        }
    }

    public static void LevelPassedForFirstTime(string level, float time)
    {
        if (NoGateway)
        {
            return;
        }

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters["Time"] = time;
        // The level name goes into the event name, so each level gets its own event; for example,
        // level "3" posts "3. level passed" with its Time.
        AnalyticsGateway.instance.PostEvent(level + ". level passed", parameters);
    }

    public static void NewHighestLevelPassed(int level)
    {
        if (NoGateway)
        {
            return;
        }

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters["Level"] = level;
        // This event uses a fixed name and carries the number as a parameter, unlike
        // LevelPassedForFirstTime.
        AnalyticsGateway.instance.PostEvent("Highest Passed Level", parameters);
    }

    public static void LevelPassed(string level)
    {
        if (NoGateway)
        {
            return;
        }

        Dictionary<string, object> parameters = new Dictionary<string, object>();
        parameters["Level"] = level;
        AnalyticsGateway.instance.PostEvent("Level Passed", parameters);
    }
}
