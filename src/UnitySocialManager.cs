/*
 * Keeps one persistent Unity Social manager that initializes the SDK, grants spirit rewards and
 * starts challenges. Awake registers all handlers and sets the overlay colour theme before calling
 * SocialCore.Initialize. A claimed reward whose key is RewardSpirits adds that many spirits,
 * updates the Money Text object and spawns feedback spirits; a started challenge picks a scene
 * from its ChallengeType value and loads it with input turned off.
 */
using UnityEngine;
using UnitySocial;
using UnitySocial.Entities;
using System.Collections.Generic;
using System;

public class UnitySocialManager : MonoBehaviour 
{
    
	void Awake () 
	{
		// The manager made by an earlier load of its scene keeps serving; this copy goes.
		if (instance) {
			Destroy (gameObject);
			return;
		}
		instance = this;

		DontDestroyOnLoad (gameObject);

        UnitySocial.SocialCore.onInitialized.AddListener(HandleInitialized);
		SocialCore.onGameShouldPause.AddListener (HandleGameShouldPause);
		SocialCore.onGameShouldResume.AddListener (HandleGameShouldResume);
		SocialCore.onRewardClaimed.AddListener (HandleRewardClaimed);
        Challenges.onChallengeStarted.AddListener(HandleChallengeStarted);

        Dictionary<string, string> colorTheme = new Dictionary<string, string>();
        colorTheme.Add("main", "#333333");
        colorTheme.Add("accent", "#1960DD");
        SocialOverlay.SetColorTheme(colorTheme);

        SocialCore.Initialize ();
	}

    private void HandleInitialized(bool success)
    {
        Debug.Log("Unity Social Initialized, success: " + success);
    }

	private void HandleGameShouldPause ()
	{
		Debug.Log ("Game will pause");
	}

	private void HandleGameShouldResume ()
	{
		Debug.Log ("Game will resume");
	}

	/// <summary>
	/// Every metadata entry is logged; only the spirit key grants anything, and Convert.ToInt32 can
	/// throw if its value isn't numeric.
	/// </summary>
	private void HandleRewardClaimed (Dictionary<string, object> metadata)
	{
		Debug.Log ("Got reward(s)!");

		foreach (var item in metadata) 
		{
			Debug.Log ("Reward: " + item.Key + " - " + item.Value + "!");

			if (item.Key == spiritRewardsName) 
			{
				GrantSpiritReward (Convert.ToInt32(item.Value));
			}
		}
	}

    private void GrantSpiritReward(int rewardedSpirits)
    {
		int afterMoney = InfiniteDataManager.AddMoney(rewardedSpirits);

		// Both objects are found by tag, so the current scene must contain a Money Text and a
		// Feedback Spirit Spawner.
		GameObject moneyTextCanvas = GameObject.FindGameObjectWithTag("Money Text");
		MoneyText moneyText = moneyTextCanvas.GetComponent<MoneyText>();
		moneyText.UpdateText(afterMoney);

		GameObject iapFeedBackSpiritCreator = GameObject.FindGameObjectWithTag("Feedback Spirit Spawner");
		IAPFeedbackSpiritCreator feedbackSpiritCreator = iapFeedBackSpiritCreator.GetComponent<IAPFeedbackSpiritCreator>();
		feedbackSpiritCreator.SpawnSpirits();
    }

	private void HandleChallengeStarted (ChallengeStatus status)
	{
		Debug.Log ("Got a challenge!");

		// The first ChallengeType entry naming a known challenge loads its scene and returns; for
		// example PumpkinSliceChallenge loads Halloween. If none matches, the failure message is
		// logged.
		foreach (var item in status.metadata) 
		{
			Debug.Log ("ChallengeInfo: " + item.Key + " - " + item.Value + "!");

			if (item.Key == challengeTypeKey && Convert.ToString(item.Value) == pumpkinSliceChallenge) 
			{
				StartChallenge (pumpkinScene);
				return;
			} 
			else if(item.Key == challengeTypeKey && Convert.ToString(item.Value) == forestSliceChallenge)
            {
				StartChallenge (forestScene);
				return;
            }
			else if(item.Key == challengeTypeKey && Convert.ToString(item.Value) == sewerSliceChallenge)
			{
				StartChallenge (sewerScene);
				return;
			}
		}

		Debug.Log ("Something went wrong: The challenge didn't activate.");
	}

	private void StartChallenge(string sceneName)
	{
        // Input is turned off before the loading screen takes over the scene change.
        EventSystemInputManager.ToggleInput(false);
		LoadingScreen.instance.Activate (sceneName);
	}

	/// <summary>
	/// Static so buttons can call it without a manager reference.
	/// </summary>
	public static void OpenSocial()
	{
		SocialOverlay.EntryPointClicked ();
	}

	private static UnitySocialManager instance;

	private static string challengeTypeKey = "ChallengeType";

	private static string pumpkinSliceChallenge = "PumpkinSliceChallenge";

	private static string pumpkinScene = "Halloween";

	private static string spiritRewardsName = "RewardSpirits";

	private static string sewerScene = "Sewer Challenge";
	private static string forestScene = "Forest Challenge";

	private static string sewerSliceChallenge = "SewerSliceChallenge";
	private static string forestSliceChallenge = "ForestSliceChallenge";
}
