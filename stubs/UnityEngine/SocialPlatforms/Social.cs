// Stand-in for Unity's Social API: the local user is signed out unless a test signs it in; scores and progress kept in memory.
using System;
using System.Collections.Generic;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public static class Social {
		static readonly LocalUser user = new LocalUser();
		// Per leaderboard id, each user's best score: the highest, or the lowest on a board set to rank low to high.
		static readonly Dictionary<string, Dictionary<string, long>> scores = new Dictionary<string, Dictionary<string, long>>();
		// For tests: the boards set up in the service (not in code) to rank low to high, such as times.
		public static readonly HashSet<string> LowToHighBoards = new HashSet<string>();
		static readonly Dictionary<string, double> progress = new Dictionary<string, double>();

		// What the platform UI was asked to show: "achievements", "leaderboard" or "leaderboard <id>".
		public static readonly List<string> ShownUI = new List<string>();

		public static ILocalUser localUser { get { return user; } }

		// Reported achievement progress by id (the highest reported).
		public static Dictionary<string, double> Progress { get { return progress; } }

		// For tests: signs the local user in; Authenticate then answers true.
		public static void SignInLocalUser(string id = "local-player", string userName = "Player") {
			user.SignIn(id, userName);
		}

		// For tests: signs out and forgets every score, progress and shown UI.
		public static void Reset() {
			user.SignIn("", "", false);
			scores.Clear();
			progress.Clear();
			ShownUI.Clear();
			LowToHighBoards.Clear();
		}

		public static void ReportScore(long score, string board, Action<bool> callback) {
			bool ok = user.authenticated && !string.IsNullOrEmpty(board);
			if (ok) {
				Dictionary<string, long> entries;
				if (!scores.TryGetValue(board, out entries)) scores[board] = entries = new Dictionary<string, long>();
				long best;
				if (!entries.TryGetValue(user.id, out best) || (LowToHighBoards.Contains(board) ? score < best : score > best)) entries[user.id] = score;
			}
			if (callback != null) callback(ok);
		}

		public static void ReportProgress(string achievementID, double progressValue, Action<bool> callback) {
			bool ok = user.authenticated && !string.IsNullOrEmpty(achievementID);
			if (ok) {
				double old;
				if (!progress.TryGetValue(achievementID, out old) || progressValue > old) progress[achievementID] = progressValue;
			}
			if (callback != null) callback(ok);
		}

		public static ILeaderboard CreateLeaderboard() {
			return new Leaderboard();
		}

		// Profiles in the order asked; an id other than the local user's names itself.
		public static void LoadUsers(string[] userIDs, Action<IUserProfile[]> callback) {
			IUserProfile[] profiles = new IUserProfile[userIDs.Length];
			for (int i = 0; i < userIDs.Length; i++)
				profiles[i] = userIDs[i] == user.id && user.authenticated ? (IUserProfile)user : new UserProfile(userIDs[i], userIDs[i]);
			if (callback != null) callback(profiles);
		}

		public static void ShowAchievementsUI() {
			ShownUI.Add("achievements");
		}

		public static void ShowLeaderboardUI() {
			ShownUI.Add("leaderboard");
		}

		// A leaderboard's scores, best first (highest, or lowest on a low-to-high board), ranked from 1.
		internal static IScore[] Ranked(string board) {
			List<IScore> ranked = new List<IScore>();
			Dictionary<string, long> entries;
			if (board == null || !scores.TryGetValue(board, out entries)) return ranked.ToArray();
			foreach (KeyValuePair<string, long> entry in entries) ranked.Add(new Score(board, entry.Key, entry.Value, 0));
			ranked.Sort((a, b) => LowToHighBoards.Contains(board) ? a.value.CompareTo(b.value) : b.value.CompareTo(a.value));
			for (int i = 0; i < ranked.Count; i++) ((Score)ranked[i]).rank = i + 1;
			return ranked.ToArray();
		}
	}
}
