// Stand-in for Unity Analytics: CustomEvent keeps each event sent, in order; nothing leaves the machine.
using System.Collections.Generic;

namespace UnityEngine.Analytics {
	public static class Analytics {
		public static readonly List<KeyValuePair<string, Dictionary<string, object>>> SentEvents = new List<KeyValuePair<string, Dictionary<string, object>>>();

		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData) {
			Dictionary<string, object> data = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData);
			SentEvents.Add(new KeyValuePair<string, Dictionary<string, object>>(customEventName, data));
		}
	}
}
