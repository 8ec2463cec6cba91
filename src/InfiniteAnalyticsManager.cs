/*
 * Sends a custom analytics event carrying the game time; reading the time also flushes the counted
 * seconds to storage.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public static class InfiniteAnalyticsManager
{
	public static void RegisterGameTimeEvent (string eventName)
	{
		Analytics.CustomEvent (eventName, new Dictionary<string, object> () {
			{"Game Time",GameTimeCounter.GetGameTime()}
		});
	}
}
