/*
 * Every frame, shows the overlay exactly while Purchaser's purchasing input lock is on.
 */
using UnityEngine;
using UnityEngine.Purchasing;

public class IAPOverlayActivator : MonoBehaviour {

    public GameObject overlay;

	void Update () {
        overlay.SetActive(Purchaser.PurchasingInputLockOn);
	}
}
