/*
 * Lists, per in-game id, the matching Game Center and Google Play ids for leaderboards and
 * achievements.
 */
using UnityEngine;
using System.Collections.Generic;

public class InfiniteSocialIds : MonoBehaviour 
{
	public List<SocialIdEntry> leaderboardIds;

	public List<SocialIdEntry> achievementIds;
}
	

[System.Serializable]
public class SocialIdEntry
{
	public string inGameId;

	public string gameCenterId;

	public string googlePlayId;
}
