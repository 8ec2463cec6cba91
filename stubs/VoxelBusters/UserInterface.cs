// Stand-in for VoxelBusters Native Plugins' UI service: there is no popover to place.
namespace VoxelBusters.NativePlugins.Internal {
	public class UserInterface {
		public void SetPopoverPointAtLastTouchPosition() { }
	}
}
