// Stand-in for VoxelBusters Native Plugins' NPBinding: the device's UI and sharing services.
using VoxelBusters.NativePlugins.Internal;

namespace VoxelBusters.NativePlugins {
	public static class NPBinding {
		static readonly UserInterface ui = new UserInterface();
		static readonly Sharing sharing = new Sharing();

		public static UserInterface UI { get { return ui; } }
		public static Sharing Sharing { get { return sharing; } }
	}
}
