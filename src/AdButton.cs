/*
 * Runs the death-screen continue button, which either plays a rewarded video ad or, when ads are
 * removed, continues for free. WatchAd picks the path by comparing the button's sprite with
 * freeContinueImage, which Start sets; it greys the button out first, so each press counts once. A
 * finished ad continues the game through DeathScreen on the main camera; any other ad result only
 * turns the raycast blocker off again.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdButton : MonoBehaviour
{
	public Image buttonImage;

	public Color disableColor;

	public Button button;

	//Used for preventing raycasts from interfering after the continue ad failed to show
	public GameObject rayCastBlocker;

	public GameObject hideParent;

	public Sprite freeContinueImage;

	private bool continueWithMoneyDealtWith;

	/// <summary>
	/// Only greys the button out; nothing here re-enables it.
	/// </summary>
	public void RefreshAdAvailability()
	{
		if(buttonImage.sprite != freeContinueImage && !Advertisement.IsReady("rewardedVideo"))
		{
			Disable();
		}
	}

	void Start()
	{
		if(!continueWithMoneyDealtWith && InfiniteDataManager.AreAdsRemoved())
		{
			buttonImage.sprite = freeContinueImage;
		}
	}
		
	public void WatchAd()
	{
		Disable();

		if(buttonImage.sprite != freeContinueImage)
		{	
			InfiniteAnalyticsManager.RegisterGameTimeEvent("Continue Ad Button");
			ShowRewardedAd();
		}
		else
		{
			Camera.main.GetComponent<DeathScreen>().ContinueGame();
		}
	}
		
	private void Disable()
	{
		buttonImage.color = disableColor;
		button.GetComponent<Image>().color = disableColor;
		button.interactable = false;
	}

	private void ShowRewardedAd()
	{
		if(Advertisement.isSupported && Advertisement.IsReady("rewardedVideo"))
		{
			hideParent.SetActive(false);

			rayCastBlocker.SetActive(true);

			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			Advertisement.Show("rewardedVideo", options);
		}
	}

	private void HandleShowResult(ShowResult result)
	{
		if(result == ShowResult.Finished)
		{
			Camera.main.GetComponent<DeathScreen>().ContinueGame();
		}
		else
		{
			rayCastBlocker.SetActive(false);
		}
	}
}
