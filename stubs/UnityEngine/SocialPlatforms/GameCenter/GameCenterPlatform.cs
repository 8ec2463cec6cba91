// Stand-in for Unity's GameCenterPlatform: keeps the banner setting; its leaderboard UI is recorded in Social.ShownUI.
namespace UnityEngine.SocialPlatforms.GameCenter {
	public class GameCenterPlatform {
		public static bool DefaultAchievementCompletionBanner { get; private set; }

		public static void ShowDefaultAchievementCompletionBanner(bool value) {
			DefaultAchievementCompletionBanner = value;
		}

		public static void ShowLeaderboardUI(string leaderboardID, TimeScope timeScope) {
			Social.ShownUI.Add("leaderboard " + leaderboardID);
		}
	}
}
