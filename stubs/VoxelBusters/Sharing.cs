// Stand-in for VoxelBusters Native Plugins' sharing service: the share sheet answers closed at once.
using System;

namespace VoxelBusters.NativePlugins {
	public enum eShareResult { CLOSED }
}

namespace VoxelBusters.NativePlugins.Internal {
	public class Sharing {
		// For tests: the sheet last shown.
		public ShareSheet LastShown { get; private set; }

		public void ShowView(ShareSheet shareSheet, Action<eShareResult> onCompletion) {
			LastShown = shareSheet;
			if (onCompletion != null) onCompletion(eShareResult.CLOSED);
		}
	}
}
