/*
 * Polls each frame until the purchaser is initialized and has a price for itemId, then shows that
 * price once.
 */
using UnityEngine;
using UnityEngine.UI;

public class PurchaseableItem : MonoBehaviour
{
    public string itemId;
    public int spiritsRewarded;
    public Text priceText;

	void Update()
    {
        if (!Purchaser.InitializingDone)
            return;
        string priceString = Purchaser.GetPriceForProduct(itemId);
        if (priceString != null)
        {
            priceText.text = priceString;
            // Disabling the component stops Update from running, so polling ends once the price is
            // shown.
            enabled = false;

        }
	}
	
	
}
