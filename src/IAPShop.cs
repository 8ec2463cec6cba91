/*
 * Swaps between the menu and this shop through a LeafTransition. Open hides the first active menu
 * element, or none if no element is active, and reveals the shop. Close hides the shop and always
 * reveals menuElements[0], whichever element was hidden before.
 */
using UnityEngine;

public class IAPShop : MonoBehaviour {

    public LeafTransition leafTransition;
    public GameObject[] menuElements;

    public void Open()
    {
        GameObject hideObject = null;
		for (int i = 0; i < menuElements.Length; i++)
        {
            if(menuElements[i].activeSelf)
            {
                hideObject = menuElements[i];
                break;
            }
        }
        leafTransition.SetHideObject(hideObject);
        leafTransition.Activate(this.gameObject);
    }

    public void Close()
    {
        leafTransition.SetHideObject(this.gameObject);
        leafTransition.Activate(menuElements[0]);
    }
}
