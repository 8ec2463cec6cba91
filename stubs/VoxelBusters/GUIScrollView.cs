// Stand-in for VoxelBusters Utility's GUIScrollView: a scroll view, only named as a type by the demo.
namespace VoxelBusters.Utility {
	public class GUIScrollView { }
}
