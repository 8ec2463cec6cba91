/*
 * Map button component that holds a leaderboard identifier set in the inspector.
 */
using UnityEngine;

public class LeaderboardActivator : MapButton {

	public string leaderboardId;

	public override void Activate () {
	}
}
