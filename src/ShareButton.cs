/*
 * Opens the native share sheet with a screenshot attached. It disables the tagged event system
 * while the sheet is open, and FinishedSharing turns it back on whatever result comes back.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using VoxelBusters.NativePlugins.Internal;

public class ShareButton : MonoBehaviour
{
    GameObject eventSystem;

    void Start()
    {
        eventSystem = GameObject.FindGameObjectWithTag("Event System");
    }

    public void Share()
    {
        eventSystem.SetActive(false);
        ShareSheet _shareElements = new ShareSheet();
        _shareElements.AttachScreenShot();
        // The popover is anchored at the last touch position before the share view is shown.
        NPBinding.UI.SetPopoverPointAtLastTouchPosition();
        NPBinding.Sharing.ShowView(_shareElements, FinishedSharing);
    }

    void FinishedSharing(VoxelBusters.NativePlugins.eShareResult _result)
    {
        eventSystem.SetActive(true);
    }
}
