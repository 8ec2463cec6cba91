// Stand-in for UnitySocial's SocialCore: the service's events, which fire only when a test invokes them.
using System.Collections.Generic;

namespace UnitySocial {
	public static class SocialCore {
		public static readonly SocialEvent<bool> onInitialized = new SocialEvent<bool>();
		public static readonly SocialEvent onGameShouldPause = new SocialEvent();
		public static readonly SocialEvent onGameShouldResume = new SocialEvent();
		public static readonly SocialEvent<Dictionary<string, object>> onRewardClaimed = new SocialEvent<Dictionary<string, object>>();

		public static bool Initialized { get; private set; }

		// There is no service to reach, so onInitialized is not raised.
		public static void Initialize() {
			Initialized = true;
		}
	}
}
