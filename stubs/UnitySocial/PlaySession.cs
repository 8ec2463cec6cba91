// Stand-in for UnitySocial's PlaySession: keeps whether a session runs and the events sent in it.
using System.Collections.Generic;

namespace UnitySocial {
	public static class PlaySession {
		public static readonly List<Dictionary<string, float>> SentEvents = new List<Dictionary<string, float>>();
		public static bool Active { get; private set; }

		public static void Begin() {
			Active = true;
		}

		public static void SendEvent(Dictionary<string, float> values) {
			SentEvents.Add(new Dictionary<string, float>(values));
		}

		public static void End() {
			Active = false;
		}
	}
}
