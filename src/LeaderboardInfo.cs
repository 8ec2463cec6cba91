/*
 * Holds a leaderboard result: an ordered list of entries, each with a rank, name and time, plus an
 * optional entry for the local player. Entries returns the live list, so callers can change it.
 * PlayerEntry stays null until SetPlayerEntry is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardInfo
{
    private List<LeaderboardEntry> entries;
	private LeaderboardEntry playerEntry;

	// Constructor
	public LeaderboardInfo() {
		entries = new List<LeaderboardEntry>();
	}

	// Property
	public List<LeaderboardEntry> Entries {
		get{ return entries; }
	}

	public LeaderboardEntry PlayerEntry
	{
		get { return playerEntry; }
	}

	public void SetPlayerEntry(LeaderboardEntry entry)
	{
		playerEntry = entry;
	}

	public void AddLeaderBoardEntry(int rank, string playerName, long time) {
		entries.Add (new LeaderboardEntry (rank, playerName, time));
	}
}

/// <summary>
/// Its fields are set only by the constructor, so an entry cannot change after it is built.
/// </summary>
public class LeaderboardEntry {
	string _playerName;
	long _time;
	int _rank;

	public LeaderboardEntry(int rank, string playerName, long time) {
		_rank = rank;
		_playerName = playerName;
		_time = time;
	}

	// Properties
	public string PlayerName {
		get{ return _playerName; }
	}
	public int Rank {
		get{ return _rank; }
	}
	public long Time {
		get{ return _time; }
	}
}
