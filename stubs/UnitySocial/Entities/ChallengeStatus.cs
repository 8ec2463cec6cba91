// Stand-in for UnitySocial's ChallengeStatus: the metadata of a started challenge.
using System.Collections.Generic;

namespace UnitySocial.Entities {
	public class ChallengeStatus {
		public Dictionary<string, object> metadata = new Dictionary<string, object>();
	}
}
