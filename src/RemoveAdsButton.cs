/*
 * Checks every frame and hides this button once Purchaser reports ads as removed.
 */
using UnityEngine;

public class RemoveAdsButton : MonoBehaviour {

	void Update () {
        if(Purchaser.AdsRemoved)
        {
            gameObject.SetActive(false);
        }
    }
}
