/*
 * On its first frame, if the floating shrine button asked for it, clears that request and opens
 * the shrine shop in place of the main menu, then disables itself.
 */
using UnityEngine;

public class ShrineActivator : MonoBehaviour
{
    public GameObject mainMenu;
    public ShrineShop shrineShop;

    void Update()
    {

        if (FloatingShrineButton.openShrineWhenEnteringShop)
        {
            mainMenu.SetActive(false);
            shrineShop.gameObject.SetActive(true);
            FloatingShrineButton.openShrineWhenEnteringShop = false;
            shrineShop.InitializeShop();
        }
        enabled = false;
    }
}
