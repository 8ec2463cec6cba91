/*
 * Every frame, shows the overlay while the purchasing input lock is on, but not while the IAP shop
 * itself is open.
 */
using UnityEngine;

public class RestorePurchasesOverlayActivator : MonoBehaviour {

	public GameObject overlay;
    public GameObject IAPShop;

	void Update () {
        overlay.SetActive(Purchaser.PurchasingInputLockOn && !this.IAPShop.activeSelf);
	}
}
