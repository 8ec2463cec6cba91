// Stand-in for the Google Play Games plugin's PlayGamesPlatform: its leaderboard UI is recorded in Social.ShownUI.
using UnityEngine;

namespace GooglePlayGames {
	public class PlayGamesPlatform {
		static PlayGamesPlatform instance;

		public static PlayGamesPlatform Instance {
			get {
				if (instance == null) instance = new PlayGamesPlatform();
				return instance;
			}
		}

		public static bool Activated { get; private set; }

		public static PlayGamesPlatform Activate() {
			Activated = true;
			return Instance;
		}

		public void ShowLeaderboardUI(string leaderboardId) {
			Social.ShownUI.Add("leaderboard " + leaderboardId);
		}
	}
}
