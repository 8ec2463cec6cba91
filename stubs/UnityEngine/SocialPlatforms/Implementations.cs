// Stand-in for Unity's social platform implementations: the in-memory user, score and leaderboard.
using System;

namespace UnityEngine.SocialPlatforms {
	internal class UserProfile : IUserProfile {
		public string userName { get; protected set; }
		public string id { get; protected set; }

		public UserProfile(string id, string userName) {
			this.id = id;
			this.userName = userName;
		}
	}

	internal class LocalUser : UserProfile, ILocalUser {
		public bool authenticated { get; private set; }

		public LocalUser() : base("", "") { }

		public void SignIn(string id, string userName, bool signedIn = true) {
			this.id = id;
			this.userName = userName;
			authenticated = signedIn;
		}

		/// <summary>
		/// Only reports the current sign-in state; Unity's call asks the platform to sign the user
		/// in.
		/// </summary>
		public void Authenticate(Action<bool> callback) {
			if (callback != null) callback(authenticated);
		}
	}

	internal class Score : IScore {
		public string leaderboardID { get; private set; }
		public long value { get; private set; }
		public string userID { get; private set; }
		public int rank { get; set; }

		public Score(string leaderboardID, string userID, long value, int rank) {
			this.leaderboardID = leaderboardID;
			this.userID = userID;
			this.value = value;
			this.rank = rank;
		}
	}

	// Signed out, loading fails with no scores.
	internal class Leaderboard : ILeaderboard {
		public string id { get; set; }
		public IScore[] scores { get; private set; } = new IScore[0];

		public void LoadScores(Action<bool> callback) {
			bool ok = Social.localUser.authenticated;
			scores = ok ? Social.Ranked(id) : new IScore[0];
			if (callback != null) callback(ok);
		}
	}
}
