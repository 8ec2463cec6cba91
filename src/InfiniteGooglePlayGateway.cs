/*
 * Google Play Games gateway that activates the platform before the base Awake runs and shows
 * leaderboards through it. It maps each in-game leaderboard and achievement id to its Google Play
 * id.
 */
using UnityEngine;

public class InfiniteGooglePlayGateway : InfiniteSocialGateway
{
	protected override void Awake()
	{
		GooglePlayGames.PlayGamesPlatform.Activate();
		base.Awake();
	}

	protected override void HandleShowLeaderboardUI(string leaderboardId)
	{
		GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardId);
	}
	
	protected override void PopulateIds(InfiniteSocialIds ids)
	{
		for (int i = 0; i < ids.leaderboardIds.Count; i++)
		{
			var entry = ids.leaderboardIds[i];
			leaderboardIds[entry.inGameId] = entry.googlePlayId;
		}

		for (int i = 0; i < ids.achievementIds.Count; i++)
		{
			var entry = ids.achievementIds[i];
			achievementIds[entry.inGameId] = entry.googlePlayId;
		}
	}
}
