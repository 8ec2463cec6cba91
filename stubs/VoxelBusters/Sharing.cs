// Stand-in for VoxelBusters Native Plugins' sharing service: the share sheet answers closed at once.
using System;

namespace VoxelBusters.NativePlugins {
	public enum eShareResult { CLOSED }
}

namespace VoxelBusters.NativePlugins.Internal {
	public class Sharing {
		public void ShowView(ShareSheet shareSheet, Action<eShareResult> onCompletion) {
			if (onCompletion != null) onCompletion(eShareResult.CLOSED);
		}
	}
}
