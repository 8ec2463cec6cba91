// Stand-in for Unity Ads' Advertisement: no ad is ready and a show ends Failed, unless a test made one ready with a result.
using System;
using System.Collections.Generic;

namespace UnityEngine.Advertisements {
	public enum ShowResult { Failed, Finished }

	public class ShowOptions {
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement {
		static readonly Dictionary<string, ShowResult> ready = new Dictionary<string, ShowResult>();

		public static bool isSupported { get { return true; } }

		// For tests: the placement's ad is ready from now on, and a show of it ends with the result.
		public static void MakeReady(string placementId, ShowResult result) {
			ready[placementId] = result;
		}

		// For tests: no ad is ready any more.
		public static void Reset() {
			ready.Clear();
		}

		public static bool IsReady(string placementId) {
			return placementId != null && ready.ContainsKey(placementId);
		}

		public static void Show(string placementId, ShowOptions options) {
			ShowResult result = IsReady(placementId) ? ready[placementId] : ShowResult.Failed;
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}
	}
}
