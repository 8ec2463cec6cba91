/*
 * Offers a rewarded video ad that pays out a fixed number of spirits (prize) in the shop. Start
 * stores the button's original colours so Update can restore them once an ad becomes ready after a
 * start-time Disable. While the ad plays the event system is switched off; HandleShowResult
 * credits the prize only on Finished and turns input back on after delayForInputEnablingAfterAd
 * seconds whatever the outcome.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdForSpiritsButton : MonoBehaviour 
{
    public Image buttonImage;

    public Color disableColor;

    public Button button;

    public GameObject eventSystem;

    public MoneyText moneyText;

    public int prize;

	public float delayForInputEnablingAfterAd = 0.5f;

    /// <summary>
    /// Original tints captured in Start, before any Disable overwrites them with disableColor.
    /// </summary>
    private Color buttonImageColor;
    private Color buttonColor;

    void Start()
    {
        buttonImageColor = buttonImage.color;
        buttonColor = button.GetComponent<Image>().color;
        if (!Advertisement.isSupported || !Advertisement.IsReady("rewardedVideo"))
        {
            Disable();
        }
    }

    void Update()
    {
        // An ad still loading when the shop opened enables the button once it is ready.
        if (!button.interactable && Advertisement.isSupported && Advertisement.IsReady("rewardedVideo"))
        {
            buttonImage.color = buttonImageColor;
            button.GetComponent<Image>().color = buttonColor;
            button.interactable = true;
        }
    }

	/// <summary>
	/// Hides the whole button when the player has removed ads.
	/// </summary>
	public void RefreshVisibility()
	{
		gameObject.SetActive(!InfiniteDataManager.AreAdsRemoved());
	}

    public void WatchAd()
    {       
        ShowRewardedAd();
    }

    private void Disable()
    {
        buttonImage.color = disableColor;
        button.GetComponent<Image>().color = disableColor;
        button.interactable = false;
    }

    private void ShowRewardedAd()
    {
        // If no ad is ready the press does nothing and input stays on.
        if (Advertisement.isSupported && Advertisement.IsReady("rewardedVideo"))
        {
            eventSystem.SetActive(false);

            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show("rewardedVideo", options);

            InfiniteAnalyticsManager.RegisterGameTimeEvent("Spirits for Ad Button");
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            // AddMoney returns the new total, which the money text shows directly.
            moneyText.UpdateText(InfiniteDataManager.AddMoney(prize));

            IAPFeedbackSpiritCreator.SpawnSpiritsFromCurrentCreator();
        }

		//It won't enable in time for touches that are still registered. That doesn't happen in the editor, so hopefully there's nothing wrong with the code.
		Invoke("EnableInput", delayForInputEnablingAfterAd);
    }

    private void EnableInput()
    {
        eventSystem.SetActive (true);
    }
}
