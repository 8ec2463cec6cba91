/*
 * Game Center gateway: turns on the default achievement banner on wake and shows leaderboards for
 * all time. It fills the base leaderboard and achievement maps with each entry's Game Center id,
 * keyed by its in-game id.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.GameCenter;

public class InfiniteGameCenterGateway : InfiniteSocialGateway
{
	protected override void Awake()
	{
		base.Awake();
		GameCenterPlatform.ShowDefaultAchievementCompletionBanner(true);
	}

	protected override void HandleShowLeaderboardUI(string leaderboardId)
	{
		GameCenterPlatform.ShowLeaderboardUI(leaderboardId, TimeScope.AllTime);
	}

	protected override void PopulateIds(InfiniteSocialIds ids)
	{
		for (int i = 0; i < ids.leaderboardIds.Count; i++)
		{
			var entry = ids.leaderboardIds[i];
			leaderboardIds[entry.inGameId] = entry.gameCenterId;
		}

		for (int i = 0; i < ids.achievementIds.Count; i++)
		{
			var entry = ids.achievementIds[i];
			achievementIds[entry.inGameId] = entry.gameCenterId;
		}
	}
}
