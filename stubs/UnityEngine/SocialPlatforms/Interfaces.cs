// Stand-in for Unity's social platform interfaces: users, scores and leaderboards.
using System;

namespace UnityEngine.SocialPlatforms {
	/// <summary>
	/// Only AllTime exists here; Unity also has Today and Week.
	/// </summary>
	public enum TimeScope { AllTime }

	public interface IUserProfile {
		string userName { get; }
		string id { get; }
	}

	public interface ILocalUser : IUserProfile {
		void Authenticate(Action<bool> callback);
		bool authenticated { get; }
	}

	public interface IScore {
		string leaderboardID { get; }
		long value { get; }
		string userID { get; }
		int rank { get; }
	}

	public interface ILeaderboard {
		string id { get; set; }
		IScore[] scores { get; }
		void LoadScores(Action<bool> callback);
	}
}
