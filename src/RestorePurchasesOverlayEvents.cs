/*
 * Gives other components, such as an animation on the restore overlay, a way to turn Purchaser
 * input back on when a restore is given up.
 */
using UnityEngine;
using UnityEngine.UI;
public class RestorePurchasesOverlayEvents : MonoBehaviour {

	public void TimeOutRestorePurchases()
    {
        Purchaser.ToggleInput(true);
    }
}
