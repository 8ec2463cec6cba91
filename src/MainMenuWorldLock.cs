/*
 * Buys a world with currency. If the balance covers the cost, the cost is deducted, the world is
 * unlocked in saved data and the lock's break animations and sound play. Otherwise the
 * more-spirits popup opens and nothing changes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenuWorldLock : MonoBehaviour
{
    public Animator lockHoleAnimator;
    public Animator scoreBlockerAnimator;
    public Animator buttonAnimator;
    public Animator bamAnimator;
    public string worldName;
    public int cost;
    public SplitToPieces lockSplitToPieces;
    public MoneyText moneyText;
    public MoreSpiritsPopup moreSpiritsPopup;
    public GameObject rayCastBlocker;

    string openSoundName = "Map/Level Lock Open";

    public void Unlock()
    {
        int currentMoney = InfiniteDataManager.GetMoneyAmount();

        // A balance equal to the cost is enough; e.g. 80 against a cost of 100 only opens the
        // popup.
        if (currentMoney < cost)
        {
            moreSpiritsPopup.Open();
            return;
        }

        int newMoney = InfiniteDataManager.AddMoney(-cost);
        moneyText.UpdateText(newMoney);
        InfiniteDataManager.UnlockWorld(worldName);
        rayCastBlocker.SetActive(false);
        bamAnimator.enabled = true;
        buttonAnimator.SetBool("Dead", true);
        lockSplitToPieces.Activate(0);
        lockHoleAnimator.SetTrigger("Disappear");
        scoreBlockerAnimator.SetTrigger("Disappear");
        SoundManager.PlaySound(openSoundName);
    }
}
