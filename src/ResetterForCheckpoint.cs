using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Resets every ResettableForCheckpoint of the running scene when the ninja respawns. Each
/// ResetAll looks up the active behaviours that implement it and adds them to a record kept for the
/// scene, so one that has since been deactivated, such as a key used on its gate, is still reset
/// the next time. PersistingManager clears the record on each scene load.
/// </summary>
public static class ResetterForCheckpoint
{
	private static List<ResettableForCheckpoint> resetters = new List<ResettableForCheckpoint>();

	public static void ResetAll()
	{
		RecordActiveResetters();

		// A copy, in case a reset brings more objects into the scene.
		List<ResettableForCheckpoint> currentResetters = new List<ResettableForCheckpoint>(resetters);
		for (int i = 0; i < currentResetters.Count; i++)
		{
			currentResetters[i].ResetForCheckpoint();
		}
	}

	public static void ClearResetters()
	{
		resetters.Clear();
	}

	/// <summary>
	/// Adds the active ones not yet recorded, and drops destroyed ones.
	/// </summary>
	private static void RecordActiveResetters()
	{
		resetters.RemoveAll(resetter => !(resetter as MonoBehaviour));

		foreach (MonoBehaviour behaviour in Object.FindObjectsOfType<MonoBehaviour>())
		{
			ResettableForCheckpoint resetter = behaviour as ResettableForCheckpoint;
			if (resetter != null && !resetters.Contains(resetter))
				resetters.Add(resetter);
		}
	}
}
