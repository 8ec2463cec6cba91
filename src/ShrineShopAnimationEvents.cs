/*
 * Forwards animation events from the shrine's animator object to ShrineShop, which owns the prize;
 * each method relays one call and keeps no state.
 */
using UnityEngine;

public class ShrineShopAnimationEvents : MonoBehaviour
{
    public ShrineShop shrineShop;

    public void HidePrize()
    {
        shrineShop.HidePrize();
    }

    public void ShowPrizeParticles()
    {
        shrineShop.ShowPrizeParticles();
    }

    public void StartWaitingForInput()
    {
        shrineShop.StartWaitingForInput();
    }

    public void PlaySwingSound()
    {
        shrineShop.PlayCharacterSwingSound();
    }

    public void PlayHitSound()
    {
        shrineShop.PlayCharacterHitSound();
    }
}
