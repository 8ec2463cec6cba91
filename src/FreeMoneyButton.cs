/*
 * Grants prize money at most once per hoursForNextUse hours and stores the time of each claim.
 * Start greys out the button when the last claim is too recent, and RefreshVisibility shows the
 * button only while ads are removed.
 */
using UnityEngine;
using UnityEngine.UI;

public class FreeMoneyButton : MonoBehaviour {

    public Image buttonImage;
    public Color disableColor;
    public Button button;
    public MoneyText moneyText;

    public int prize = 1000;
    public int hoursForNextUse = 6;

    public void RefreshVisibility()
    {
        gameObject.SetActive(InfiniteDataManager.AreAdsRemoved());
    }

    void Start () {
        System.Nullable<System.DateTime> prevTime = InfiniteDataManager.GetFreeMoneyTime();
        // No stored time means money was never claimed, so the button stays enabled.
        if (!prevTime.HasValue)
            return;
        // Uses local time; for example, a claim at 10:00 and a Start at 14:00 give 4 hours, which
        // is below 6, so the button is disabled.
        System.TimeSpan timeSpan = System.DateTime.Now.Subtract(prevTime.Value);
        if(timeSpan.TotalHours < hoursForNextUse)
        {
            Disable();
        }
    }

    public void GetFreeMoney()
    {
        IAPFeedbackSpiritCreator.SpawnSpiritsFromCurrentCreator();
        moneyText.UpdateText(InfiniteDataManager.AddMoney(prize));
        InfiniteDataManager.SetFreeMoneyTime(System.DateTime.Now);
        Disable();

        InfiniteAnalyticsManager.RegisterGameTimeEvent ("Free Money Button");
    }

    void Disable()
    {
        buttonImage.color = disableColor;
        button.GetComponent<Image>().color = disableColor;
        button.interactable = false;
    }
}
