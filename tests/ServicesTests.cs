/*
 * Exercises the store, rewarded ads, sharing, leaderboards, Unity Social challenges, the rate
 * popup and the promo end to end on objects built by ServicesScene. Each test steps the engine
 * host by frames or seconds, then asserts on object activity, shown texts, saved money and flags,
 * and opened links. Static settings fix each outcome before the objects are built:
 * UnityPurchasing.storePays decides whether a purchase succeeds, Advertisement.MakeReady whether
 * an ad is ready and how it ends, and Application.platform which restore path runs. Every test
 * ends by checking that the host logged no errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SmartLocalization;
using UnitySocial;
using UnitySocial.Entities;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using VoxelBusters.NativePlugins;
using Xunit;
using static ServicesScene;

/// <summary>Jobs 19, 20, 22 and 26: in-app purchases, rewarded ads, social and sharing, rate and promo.</summary>
public class ServicesTests : GameTest {
	// --- Job 19: in-app purchases ---

	[Theory]
	[InlineData(true, 36000)]
	[InlineData(false, 0)]
	public void BuyingASpiritTierAddsItsSpiritsOnlyWhenTheStorePays(bool storePays, int money) {
		// With true, the tier 2 purchase is expected to start 8 spirits and bank 36000. With
		// false, nothing is paid and no spirits fly.
		UnityPurchasing.storePays = storePays;
		Menu menu = BuildMenu();
		IapStore shop = BuildShop(menu, "sbr_spirits_tier_1", "sbr_spirits_tier_2");
		// One frame lets the built components wake and start before the store is opened.
		EngineHost.Frames(1);

		shop.iapShop.Open();
		// Open only starts the transition; the leaf events in PlayLeaves swap the menu and the IAP
		// button for the store.
		PlayLeaves(shop);
		Assert.True(shop.store.activeSelf);
		Assert.False(shop.mainMenu.activeSelf);
		Assert.False(shop.iapButton.activeSelf);
		// Each item must show the purchaser's price for its id, and the tier 2 price must not be
		// empty.
		Assert.All(shop.items, item => Assert.Equal(Purchaser.GetPriceForProduct(item.itemId), item.priceText.text));
		Assert.NotEmpty(shop.items[1].priceText.text);

		// Made current before the purchase, so the reward's spirits come from this creator.
		menu.spiritCreator.SetAsCurrentCreator();
		menu.purchaser.BuyItem(shop.items[1]);
		Assert.Equal(storePays ? 8 : 0, ActiveShopSpirits());
		// 1.5 seconds lets the spirits and the money count finish before totals are read, and lets
		// the input lock and the overlay clear.
		EngineHost.Seconds(1.5f);

		Assert.Equal(money, InfiniteDataManager.GetMoneyAmount());
		Assert.Equal(money.ToString(), menu.moneyText.GetComponent<Text>().text);
		Assert.False(Purchaser.PurchasingInputLockOn);
		Assert.True(EventSystemInputManager.InputOn);
		Assert.False(shop.overlay.activeSelf);
		Assert.True(shop.store.activeSelf);

		// Closing runs the same leaf events in reverse: menu and button back, store hidden.
		shop.iapShop.Close();
		PlayLeaves(shop);
		Assert.True(shop.mainMenu.activeSelf);
		Assert.True(shop.iapButton.activeSelf);
		Assert.False(shop.store.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void BuyingRemoveAdsMarksAdsRemovedAndHidesTheRemoveAdsButton() {
		UnityPurchasing.storePays = true;
		Menu menu = BuildMenu();
		GameObject removeAds = Make("Remove Ads Button");
		removeAds.AddComponent<RemoveAdsButton>();
		// Two frames let RemoveAdsButton start while ads are not removed, so it stays visible.
		EngineHost.Frames(2);
		Assert.True(removeAds.activeSelf);

		// After the purchase and one frame, ads are flagged removed and the button has hidden
		// itself, with input still on.
		menu.purchaser.BuyRemoveAds();
		EngineHost.Frames(1);

		Assert.True(InfiniteDataManager.AreAdsRemoved());
		Assert.False(removeAds.activeSelf);
		Assert.True(EventSystemInputManager.InputOn);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void RestorePurchasesRunsItsOverlayOnAppleAndFindsNothing() {
		Menu menu = BuildMenu();
		GameObject store = Make("IAP Store", null, null, false);
		GameObject overlay = Make("Restore Overlay", null, null, false);
		var overlayEvents = overlay.AddComponent<RestorePurchasesOverlayEvents>();
		var activator = Make("Restore Overlay Activator").AddComponent<RestorePurchasesOverlayActivator>();
		activator.overlay = overlay;
		activator.IAPShop = store;
		EngineHost.Frames(1);

		// On the default platform, restoring shows no overlay. The test then switches to the
		// iPhone player, where the overlay appears and input is off until its timeout event runs.
		menu.purchaser.RestorePurchases();
		EngineHost.Frames(1);
		Assert.False(overlay.activeSelf);

		Application.platform = RuntimePlatform.IPhonePlayer;
		menu.purchaser.RestorePurchases();
		EngineHost.Frames(1);
		Assert.True(overlay.activeSelf);
		Assert.False(EventSystemInputManager.InputOn);

		// The timeout closes the overlay and returns input. With nothing to restore, money stays 0
		// and ads stay on.
		overlayEvents.TimeOutRestorePurchases();
		EngineHost.Frames(1);
		Assert.False(overlay.activeSelf);
		Assert.True(EventSystemInputManager.InputOn);
		Assert.Equal(0, InfiniteDataManager.GetMoneyAmount());
		Assert.False(InfiniteDataManager.AreAdsRemoved());
		Assert.Empty(EngineHost.Errors);
	}

	// --- Job 20: rewarded ads ---

	AdForSpiritsButton BuildAdForSpiritsButton(Menu menu) {
		// Builds an ad-for-spirits button with its own Button, Image and icon, a gray disabled
		// tint and a prize of 250, wired to the menu's event system and money text. It makes the
		// menu's spirit creator current so the prize's spirits come from it.
		var button = Ui<Button>("Ad For Spirits");
		button.gameObject.AddComponent<Image>();
		var adButton = button.gameObject.AddComponent<AdForSpiritsButton>();
		adButton.button = button;
		adButton.buttonImage = Ui<Image>("Icon", button.gameObject);
		adButton.disableColor = Color.gray;
		adButton.eventSystem = menu.eventSystem;
		adButton.moneyText = menu.moneyText;
		adButton.prize = 250;
		menu.spiritCreator.SetAsCurrentCreator();
		return adButton;
	}

	[Fact]
	public void AFinishedAdForSpiritsAddsItsPrize() {
		// Set before the button is built, so the rewarded video is ready from the start and always
		// finishes.
		Advertisement.MakeReady("rewardedVideo", ShowResult.Finished);
		Menu menu = BuildMenu();
		AdForSpiritsButton adButton = BuildAdForSpiritsButton(menu);
		EngineHost.Frames(1);
		Assert.True(adButton.button.interactable);

		// While the reward plays, the event system object is off and 8 spirits fly. After 1.2
		// seconds the 250 prize is banked and shown, and the event system is back.
		adButton.WatchAd();
		Assert.False(menu.eventSystem.activeSelf);
		Assert.Equal(8, ActiveShopSpirits());
		EngineHost.Seconds(1.2f);

		Assert.Equal(250, InfiniteDataManager.GetMoneyAmount());
		Assert.Equal("250", menu.moneyText.GetComponent<Text>().text);
		Assert.True(menu.eventSystem.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void WithNoAdReadyOrAnAdNotFinishedTheAdButtonsRefuse() {
		Menu menu = BuildMenu();
		AdForSpiritsButton noAdButton = BuildAdForSpiritsButton(menu);
		var continueButton = Ui<Button>("Continue Ad");
		continueButton.gameObject.AddComponent<Image>();
		var adContinue = continueButton.gameObject.AddComponent<AdButton>();
		adContinue.button = continueButton;
		adContinue.buttonImage = Ui<Image>("Icon", continueButton.gameObject);
		adContinue.freeContinueImage = new Sprite();
		adContinue.rayCastBlocker = Make("Blocker", null, null, false);
		adContinue.hideParent = Make("Continue Parent");
		EngineHost.Frames(1);
		// No ad is ready yet, so the ad-for-spirits button starts non-interactable.
		// RefreshAdAvailability makes the continue button check again, and it is refused too.
		adContinue.RefreshAdAvailability();
		Assert.False(noAdButton.button.interactable);
		Assert.False(continueButton.interactable);

		// From here an ad is ready but ends as failed.
		Advertisement.MakeReady("rewardedVideo", ShowResult.Failed);
		AdForSpiritsButton adButton = BuildAdForSpiritsButton(menu);
		EngineHost.Frames(1);
		Assert.True(adButton.button.interactable);
		// The ad that was still loading when the shop opened is ready now: its button comes back.
		Assert.True(noAdButton.button.interactable);
		// White is the enabled tint, against the gray disableColor used while refused.
		Assert.Equal(Color.white, noAdButton.buttonImage.color);
		// A failed ad pays nothing. The continue button's blocker stays off, and after a second
		// money is still 0 and the event system is active.
		adButton.WatchAd();
		adContinue.WatchAd();
		Assert.False(adContinue.rayCastBlocker.activeSelf);
		EngineHost.Seconds(1);
		Assert.Equal(0, InfiniteDataManager.GetMoneyAmount());
		Assert.True(menu.eventSystem.activeSelf);

		// With no ad ready after Reset, WatchAd leaves input on and starts no spirits.
		Advertisement.Reset();
		adButton.WatchAd();
		Assert.True(menu.eventSystem.activeSelf);
		Assert.Equal(0, ActiveShopSpirits());

		// Once ads are removed, RefreshVisibility hides the whole ad button.
		InfiniteDataManager.RemoveAdsBought();
		adButton.RefreshVisibility();
		Assert.False(adButton.gameObject.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	// --- Job 22: social ---

	[Theory]
	[InlineData(true, "gc.forest.high")]
	[InlineData(false, "CgkForestHigh")]
	public void ANewHighScoreIsReportedToTheWorldsLeaderboard(bool gameCenter, string boardId) {
		Social.SignInLocalUser();
		var ids = Make("Social Ids").AddComponent<InfiniteSocialIds>();
		// One leaderboard entry maps the Forest world to both store ids. The theory adds either
		// the Game Center or the Google Play gateway and expects the score on that gateway's
		// board.
		ids.leaderboardIds.Add(new SocialIdEntry { inGameId = "Forest", gameCenterId = "gc.forest.high", googlePlayId = "CgkForestHigh" });
		GameObject gateway = Make("Social Gateway");
		if (gameCenter) gateway.AddComponent<InfiniteGameCenterGateway>();
		else gateway.AddComponent<InfiniteGooglePlayGateway>();
		DeathScreen deathScreen = BuildRun("Forest");
		EngineHost.Frames(1);

		// Seven Progress calls give a score of 7. Leaving the continue screen then ends the run,
		// saves 7 as Forest's high score, shows the new-high-score panel and reports 7.
		for (int i = 0; i < 7; i++) deathScreen.GetComponent<InfiniteScoreManager>().Progress();
		deathScreen.ExitContinueScreen();
		EngineHost.Frames(1);

		Assert.Equal(7, InfiniteDataManager.GetHighScore("Forest"));
		Assert.True(deathScreen.newHighScoreObject.activeSelf);
		var board = Social.CreateLeaderboard();
		board.id = boardId;
		// LoadScores must succeed, and the board must hold exactly one score, of 7.
		board.LoadScores(ok => Assert.True(ok));
		Assert.Equal(7, Assert.Single(board.scores).value);
		deathScreen.ShowLeaderboard();
		// The last social UI shown must be that board's leaderboard.
		Assert.Equal("leaderboard " + boardId, Social.ShownUI[Social.ShownUI.Count - 1]);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AUnitySocialChallengeLoadsItsSceneSendsItsScoreAndAClaimedRewardAddsSpirits() {
		// Clears these static events so only listeners added in this test respond.
		SocialCore.onRewardClaimed.RemoveAllListeners();
		Challenges.onChallengeStarted.RemoveAllListeners();
		// Scene builders run when their scene loads. The challenge builder keeps its challenge so
		// the test can read it after the load.
		EngineHost.RegisterScenes("Start", "Main Menu", "Forest Challenge");
		EngineHost.RegisterSceneBuilder("Main Menu", () => BuildMenu());
		UnitySocialScoreChallenge challenge = null;
		EngineHost.RegisterSceneBuilder("Forest Challenge", () => {
			BuildRun("Forest");
			challenge = Make("Challenge").AddComponent<UnitySocialScoreChallenge>();
			challenge.challengeValueKey = "ForestSliceChallenge";
		});
		// The loading screen and the social manager are made in the start scene, before the menu
		// is loaded through the loading screen.
		Make("Loading Screen").AddComponent<LoadingScreen>();
		Make("Unity Social").AddComponent<UnitySocialManager>();
		LoadingScreen.instance.Activate("Main Menu");
		EngineHost.Frames(1);

		var unknown = new ChallengeStatus();
		unknown.metadata["ChallengeType"] = "MoonSliceChallenge";
		// A challenge type with no matching value key leaves the main menu loaded.
		Challenges.onChallengeStarted.Invoke(unknown);
		EngineHost.Frames(1);
		Assert.Equal("Main Menu", Application.loadedLevelName);

		var status = new ChallengeStatus();
		status.metadata["ChallengeType"] = "ForestSliceChallenge";
		// This type matches the challenge's value key. Two frames later the challenge scene is
		// loaded, its death screen is in challenge mode and a play session is active.
		Challenges.onChallengeStarted.Invoke(status);
		EngineHost.Frames(2);
		Assert.Equal("Forest Challenge", Application.loadedLevelName);
		DeathScreen deathScreen = Camera.main.GetComponent<DeathScreen>();
		Assert.True(deathScreen.ChallengeModeOn);
		Assert.True(PlaySession.Active);

		// A score of 3 ends the session, sends 3 under the challenge's key as the last event, and
		// disables the challenge.
		for (int i = 0; i < 3; i++) deathScreen.GetComponent<InfiniteScoreManager>().Progress();
		deathScreen.ExitContinueScreen();
		EngineHost.Frames(2);
		Assert.False(PlaySession.Active);
		Assert.Equal(3f, PlaySession.SentEvents[PlaySession.SentEvents.Count - 1]["ForestSliceChallenge"]);
		Assert.False(challenge.enabled);

		deathScreen.BackToMainMenu();
		EngineHost.Frames(2);
		// The manager's scene loaded again makes a second one, which leaves the first to serve alone.
		Make("Unity Social").AddComponent<UnitySocialManager>();
		EngineHost.Frames(1);
		Assert.Single(UnityEngine.Object.FindObjectsOfType<UnitySocialManager>());
		// A claimed reward of 500 spirits starts 8 spirits on the menu rebuilt by BuildMenu. After
		// 1.2 seconds the 500 is banked and shown in the tagged money text.
		SocialCore.onRewardClaimed.Invoke(new Dictionary<string, object> { { "RewardSpirits", 500 } });
		Assert.Equal(8, ActiveShopSpirits());
		EngineHost.Seconds(1.2f);
		Assert.Equal(500, InfiniteDataManager.GetMoneyAmount());
		Assert.Equal("500", GameObject.FindGameObjectWithTag("Money Text").GetComponent<Text>().text);

		// Opening social must add exactly one entry-point click to the count taken before.
		int clicks = SocialOverlay.EntryPointClicks;
		Make("Social Button").AddComponent<UnitySocialButton>().OpenSocial();
		Assert.Equal(clicks + 1, SocialOverlay.EntryPointClicks);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ShareButtonShowsTheShareSheetAndGivesInputBackWhenItCloses() {
		Menu menu = BuildMenu();
		var share = Make("Share Button").AddComponent<ShareButton>();
		EngineHost.Frames(1);
		// The last shown sheet is kept so the test can see that Share shows a new one with a
		// screenshot attached, and that input is on afterwards.
		ShareSheet before = NPBinding.Sharing.LastShown;

		share.Share();

		Assert.NotSame(before, NPBinding.Sharing.LastShown);
		Assert.True(NPBinding.Sharing.LastShown.ScreenShotAttached);
		Assert.True(menu.eventSystem.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void FacebookLinkOpensTheAppOrElseTheBrowserPage(bool facebookAppInstalled) {
		var opener = Make("Facebook Button").AddComponent<FacebookLinkOpener>();
		opener.facebookLink = "fb://profile/1234";
		opener.browserLink = "https://www.facebook.com/garriza";
		// Two seconds pass first. Time scale is then zeroed, and the expected browser fallback
		// must still come while game time is frozen.
		EngineHost.Seconds(2);
		Time.timeScale = 0;

		opener.OpenFacebookPage();
		// The app is given a second to leave for the Facebook app before the browser is tried.
		EngineHost.Frames(3);
		Assert.Equal(new[] { opener.facebookLink }, Application.OpenedURLs);
		// A pause is sent as the game gets one on leaving for the app. With it, only the app link
		// is opened; without it, the browser link follows after the wait.
		if (facebookAppInstalled) opener.gameObject.SendMessage("OnApplicationPause", true);
		EngineHost.Seconds(1.1f);

		var expected = new List<string> { opener.facebookLink };
		if (!facebookAppInstalled) expected.Add(opener.browserLink);
		Assert.Equal(expected, Application.OpenedURLs);
		// A second call opens the app link again, right after the links already opened.
		opener.OpenFacebookPage();
		Assert.Equal(opener.facebookLink, Application.OpenedURLs[expected.Count]);
		Assert.Empty(EngineHost.Errors);
	}

	// --- Job 26: rate and promo ---

	[Fact]
	public void RateMyAppPopulatorAsksForTheReviewInTranslatedTexts() {
		LanguageFiles("en: RateTitle=Enjoying the ninja?|RateQuestion=Would you rate us?|RateYes=Rate now|RateLater=Later|RateNever=Never");
		GameObject popup = Make("Rate My App");
		var rate = popup.AddComponent<RateMyApp>();
		rate.rateSettings.Title = "RateTitle";
		rate.rateSettings.Message = "RateQuestion";
		rate.rateSettings.RateItButtonText = "RateYes";
		rate.rateSettings.RemindMeLaterButtonText = "RateLater";
		rate.rateSettings.DontAskButtonText = "RateNever";
		// Added after the setting keys are filled. One frame later the popup holds the translated
		// title, question and three button texts, and has been asked once.
		popup.AddComponent<RateMyAppPopulator>();
		EngineHost.Frames(1);

		Assert.Equal("Enjoying the ninja?", rate.titleText);
		Assert.Equal("Would you rate us?", rate.questionText);
		Assert.Equal(new[] { "Rate now", "Later", "Never" }, rate.buttonList);
		Assert.Equal(1, rate.TimesAsked);
		Assert.Empty(EngineHost.Errors);
	}

	class Promo {
		public PromoPopup popup;
		public Sprite english = new Sprite(), finnish = new Sprite();
	}

	/// <summary>The Main Menu's promo popup, made as the scene load makes it (fields set, then Awake);
	/// the popup's counters start as a new launch has them.</summary>
	Promo RegisterPromoMenu() {
		var promo = new Promo();
		EngineHost.RegisterScenes("Start", "Main Menu");
		EngineHost.RegisterSceneBuilder("Main Menu", () => {
			// Built inactive, filled, then activated, so PromoPopup wakes with its images set.
			GameObject go = Make("Promo Popup", null, null, false);
			promo.popup = go.AddComponent<PromoPopup>();
			promo.popup.animator = go.AddComponent<Animator>();
			promo.popup.appstoreImage = Ui<Image>("Store Image", go);
			promo.popup.playStoreImages = new[] {
				new LanguageAndSprite { language = "en-US", sprite = promo.english },
				new LanguageAndSprite { language = "fi-FI", sprite = promo.finnish } };
			go.SetActive(true);
		});
		PromoPopup.iterations = 0;
		PromoPopup.dieOnAwake = false;
		return promo;
	}

	bool LoadMenuShowsPromo(Promo promo) {
		// Loads the menu by name, runs one frame, and reports whether the popup stayed active.
		Application.LoadLevel("Main Menu");
		EngineHost.Frames(1);
		return promo.popup.gameObject.activeSelf;
	}

	[Fact]
	public void PromoPopupShowsItsPromoInTheLanguageAndOpensItsLink() {
		// Finnish is the saved language, so the popup is expected to pick the fi-FI sprite.
		DataManager.SetLanguage("fi-FI");
		Promo promo = RegisterPromoMenu();

		Assert.True(LoadMenuShowsPromo(promo));
		Assert.Same(promo.finnish, promo.popup.appstoreImage.sprite);
		// Promote opens PromoButton.url and hides the popup. The promo button opens the same url
		// once more.
		promo.popup.Promote();

		Assert.Equal(new[] { PromoButton.url }, Application.OpenedURLs);
		Assert.False(promo.popup.gameObject.activeSelf);
		Make("Promo Button").AddComponent<PromoButton>().OpenPromotion();
		Assert.Equal(new[] { PromoButton.url, PromoButton.url }, Application.OpenedURLs);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void PromoPopupShowsOnEveryThirdMenuLoadNeverAfterPromotingOrWithAdsRemoved() {
		Promo promo = RegisterPromoMenu();

		bool[] shown = new bool[5];
		// With the counters at zero, the popup shows on loads 1 and 4 of the 5, every third load
		// starting with the first.
		for (int i = 0; i < shown.Length; i++) shown[i] = LoadMenuShowsPromo(promo);
		Assert.Equal(new[] { true, false, false, true, false }, shown);

		// With ads removed, the popup stays hidden on the following loads.
		InfiniteDataManager.RemoveAdsBought();
		Assert.False(LoadMenuShowsPromo(promo));
		Assert.False(LoadMenuShowsPromo(promo));

		// Clearing saved prefs and the counter makes the next load show the popup again. After
		// Promote, the next three loads do not.
		PlayerPrefs.DeleteAll();
		PromoPopup.iterations = 0;
		Assert.True(LoadMenuShowsPromo(promo));
		promo.popup.Promote();
		for (int i = 0; i < 3; i++) Assert.False(LoadMenuShowsPromo(promo));
		Assert.Empty(EngineHost.Errors);
	}
}
