/*
 * Empty demo class; all behaviour is inherited from NPDisabledFeatureDemo.
 */
namespace VoxelBusters.NativePlugins.Demo
{
	public class NetworkConnectivityDemo : NPDisabledFeatureDemo
	{
	}
}
