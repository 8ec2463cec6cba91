// Stand-in for UnitySocial's Challenges: onChallengeStarted fires only when a test invokes it.
using UnitySocial.Entities;

namespace UnitySocial {
	public static class Challenges {
		public static readonly SocialEvent<ChallengeStatus> onChallengeStarted = new SocialEvent<ChallengeStatus>();
	}
}
