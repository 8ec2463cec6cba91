// Stand-in for VoxelBusters Native Plugins' NPDisabledFeatureDemo: the base of a demo for a feature that is off; does nothing.
using UnityEngine;

namespace VoxelBusters.NativePlugins.Demo {
	public class NPDisabledFeatureDemo : MonoBehaviour { }
}
