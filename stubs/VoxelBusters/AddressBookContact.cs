// Stand-in for VoxelBusters Native Plugins' AddressBookContact: a contact, only named as a type by the demo.
namespace VoxelBusters.NativePlugins {
	public class AddressBookContact { }
}
