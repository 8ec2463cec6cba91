// Stand-in for VoxelBusters Native Plugins' ShareSheet: what is to be shared.
namespace VoxelBusters.NativePlugins {
	public class ShareSheet {
		public bool ScreenShotAttached { get; private set; }

		public void AttachScreenShot() {
			ScreenShotAttached = true;
		}
	}
}
