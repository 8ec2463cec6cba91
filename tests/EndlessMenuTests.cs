/*
 * Runs the menu's jobs as tests. Each test seeds saved data through InfiniteDataManager, loads the
 * scene with EndlessMenuScene.Load, presses buttons through Click, and checks saved data and
 * visible texts, ending with no engine errors. Where the game relies on animation events,
 * RunUpgradeReveal and RunSummonReveal call those event methods in order, with taps and timed
 * steps between them. Reloading "Main Menu" rebuilds the scene and M then reads the new instance,
 * which the tests use to check what persists.
 */
using System;
using System.IO;
using System.Linq;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Jobs 13 (worlds: choose, upgrade, unlock, play), 17 (shrine), 18 (character select) and 21 (free money),
/// run in the endless main menu as its scene holds them.</summary>
public class EndlessMenuTests : GameTest {
	public EndlessMenuTests() {
		// Each key maps to itself ("Forest=Forest|Sewer=Sewer|…"), so localized texts equal their
		// keys and assertions such as "Score x1" or "Level 2" can be written in plain words.
		LanguageFiles("en: " + string.Join("|", new[] { "Forest", "Sewer", "Halloween", "Score", "Coming soon", "Level",
			"Summoned", "Ninja", "Samurai", "Golden Ninja", "Saw Blades", "Spikes", "Waste Pools" }.Select(k => k + "=" + k)));
	}

	/// <summary>
	/// Reads Current on every use, so after a reload it points at the freshly built scene.
	/// </summary>
	static EndlessMenuScene M => EndlessMenuScene.Current;

	/// <summary>A tap on a button: it must be showing, interactable and the event system on.</summary>
	static void Click(Button button) {
		// onClick.Invoke alone ignores activity and interactable, so these checks make a hidden,
		// disabled or input-blocked button fail the test instead of firing.
		Assert.True(M.eventSystem.activeInHierarchy, "input is off");
		Assert.True(button.gameObject.activeInHierarchy && button.interactable, button.name + " can't be pressed");
		button.onClick.Invoke();
	}

	/// <summary>A tap anywhere on the screen, over two frames.</summary>
	static void Tap() {
		// The press and the release fall on separate engine steps.
		Input.SetMouse(new Vector3(640, 360), true);
		EngineHost.Step();
		Input.SetMouse(new Vector3(640, 360), false);
		EngineHost.Step();
	}

	/// <summary>The upgrade reveal as its animations run it: each element, then the score, each dismissed by a tap.</summary>
	static void RunUpgradeReveal(params string[] elements) {
		// Starts the reveal. The loop then handles each element and finally the score; for
		// example, ("Spikes", "Waste Pools") runs three rounds: Spikes, Waste Pools, score.
		M.levelUpEvents.ShowLevelUpElement();
		foreach (string element in elements.Append("score")) {
			EngineHost.Step();
			// The panel must be visible at the start of each round and hidden after the tap,
			// showing that the tap dismisses it.
			Assert.True(M.levelUpPanel.GetComponent<Animator>().GetBool("Visible"));
			if (element != "score") {
				Assert.Equal(element, M.elementText.text);
				// Expects the element being revealed to be the slot's first child at that moment.
				Assert.Equal(element, M.elementSlot.GetChild(0).name);
			}
			M.levelUpEvents.WaitForInput();
			Tap();
			Assert.False(M.levelUpPanel.GetComponent<Animator>().GetBool("Visible"));
			// Moves on to the next element or the score; after the score, EnableMainInput hands
			// input back to the menu.
			M.levelUpEvents.ContinueUpgradeProcess();
		}
		M.levelUpEvents.EnableMainInput();
		EngineHost.Step();
	}

	[Fact]
	public void WorldsAreChosenUpgradedWithMoneyUnlockedAndPlayed() {
		InfiniteDataManager.AddMoney(2500);
		EndlessMenuScene.Load();
		Assert.Equal("Forest", M.worldNameText.text);
		Assert.Equal("Score x1", M.scoreText.text);
		Assert.Equal("300", M.priceText.text);

		Click(M.next);
		Assert.Equal("Sewer", M.worldNameText.text);
		Assert.True(M.sewerRequirement.activeSelf);
		Assert.False(M.sewerLock.activeSelf);
		Click(M.next);
		Assert.Equal("Coming soon", M.scoreText.text);
		Assert.False(M.play.gameObject.activeSelf);
		Click(M.next);
		Assert.Equal("Forest", M.worldNameText.text);
		Assert.True(M.play.gameObject.activeSelf);

		// Input stays off from this click until the reveal hands it back, which is why the reveal
		// is driven by direct calls and taps rather than Click.
		Click(M.levelUp);
		Assert.Equal(2200, InfiniteDataManager.GetMoneyAmount());
		Assert.Equal(2200, M.moneyText.Money);
		Assert.Equal(2, InfiniteDataManager.GetWorldLevel("Forest"));
		Assert.False(M.eventSystem.activeSelf);
		RunUpgradeReveal("Saw Blades");
		Assert.Equal("Score x2", M.levelUpScoreText.text);
		Assert.Equal("Score x2", M.scoreText.text);
		Assert.Equal("800", M.priceText.text);

		Click(M.next);
		Assert.False(M.sewerRequirement.activeSelf);
		Assert.True(M.sewerLock.activeSelf);
		Click(M.unlock);
		Assert.Equal(200, InfiniteDataManager.GetMoneyAmount());
		Assert.True(InfiniteDataManager.IsWorldUnlocked("Sewer"));

		Click(M.play);
		EngineHost.Step();
		Assert.Equal("Sewer", Application.loadedLevelName);

		Application.LoadLevel("Main Menu");
		EngineHost.Frames(2);
		Assert.Equal("Sewer", M.worldNameText.text);
		Assert.False(M.sewerLock.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AWorldAtItsLastLevelShowsMaxAndHidesItsUpgrade() {
		InfiniteDataManager.AddMoney(1000);
		InfiniteDataManager.UpgradeWorld("Forest");
		EndlessMenuScene.Load();

		Click(M.levelUp);
		RunUpgradeReveal("Spikes", "Waste Pools");
		Assert.Equal(200, InfiniteDataManager.GetMoneyAmount());
		Assert.Equal(3, InfiniteDataManager.GetWorldLevel("Forest"));
		Assert.Equal("MAX", M.priceText.text);
		EngineHost.Seconds(1.1f);
		Assert.False(M.levelUp.gameObject.activeSelf);

		Click(M.next);
		Assert.True(M.levelUp.gameObject.activeSelf);
		Assert.Equal("500", M.priceText.text);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ShortOfMoneyTheSpiritsPopupOpensAndNothingIsSpent() {
		InfiniteDataManager.AddMoney(250);
		InfiniteDataManager.UpgradeWorld("Forest");
		EndlessMenuScene.Load();
		Click(M.next);
		Click(M.levelUp);
		Assert.True(M.popup.gameObject.activeSelf);
		Assert.False(M.eventSystem.activeSelf);
		// Calls the popup's own input and close methods directly to dismiss it before the next
		// click.
		M.popup.InputOn();
		M.popup.CloseWithAnimation();
		M.popup.Close();
		M.popup.InputOn();

		Click(M.unlock);
		Assert.True(M.popup.gameObject.activeSelf);
		M.popup.Close();
		M.popup.InputOn();

		// A gift time of now leaves no free summon, so the paid summon button is the one pressed.
		InfiniteDataManager.SetPreviousFreeGiftTime(DateTime.Now);
		Click(M.shrineButton);
		EngineHost.Step();
		Click(M.summon);
		Assert.True(M.popup.gameObject.activeSelf);

		Assert.Equal(250, InfiniteDataManager.GetMoneyAmount());
		Assert.Equal(1, InfiniteDataManager.GetWorldLevel("Sewer"));
		Assert.False(InfiniteDataManager.IsWorldUnlocked("Sewer"));
		Assert.All(EndlessMenuScene.Characters, c => Assert.Equal(0, InfiniteDataManager.GetSkinLevel(c)));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void WorldUIUpgradesItsWorldAndPlays() {
		InfiniteDataManager.AddMoney(700);
		EngineHost.RegisterScenes("Main Menu", "Forest");
		new GameObject("Loading Screen").AddComponent<LoadingScreen>();
		var panel = new GameObject("Forest Panel");
		panel.SetActive(false);
		var ui = panel.AddComponent<WorldUI>();
		ui.worldName = ui.sceneName = "Forest";
		ui.worldNameText = panel.AddComponent<Text>();
		ui.scoreBonusText = new GameObject("Score").AddComponent<Text>();
		ui.levelUpElementText = new GameObject("Element").AddComponent<Text>();
		ui.priceText = new GameObject("Price").AddComponent<Text>();
		ui.spiritCoin = new GameObject("Coin").transform;
		ui.levelUpElementParent = new GameObject("Slot").transform;
		ui.inputBlocker = new GameObject("Input Blocker");
		ui.levelUpAnimator = panel.AddComponent<Animator>();
		// Each price becomes an inactive element named "Element <price>", whose animator shows it
		// through the "Shown" bool.
		ui.unlockableElements = new[] { 300, 600 }.Select(price => {
			var element = new GameObject("Element " + price);
			element.SetActive(false);
			var e = element.AddComponent<LevelUpElement>();
			e.price = price;
			e.animator = element.AddComponent<Animator>();
			e.boolName = "Shown";
			return e;
		}).ToArray();
		panel.SetActive(true);
		EngineHost.Step();
		Assert.Equal("Score Bonus x1", ui.scoreBonusText.text);
		Assert.Equal("300", ui.priceText.text);

		ui.LevelUpWorld();
		EngineHost.Step();
		Assert.Equal(400, InfiniteDataManager.GetMoneyAmount());
		Assert.Equal(2, InfiniteDataManager.GetWorldLevel("Forest"));
		Assert.Equal("Element 300", ui.levelUpElementText.text);
		Assert.True(ui.unlockableElements[0].gameObject.activeInHierarchy);
		Assert.True(ui.unlockableElements[0].animator.GetBool("Shown"));
		Assert.Equal("Score Bonus x2", ui.scoreBonusText.text);
		Assert.Equal("600", ui.priceText.text);
		ui.EnableInput();

		ui.LevelUpWorld();
		Assert.Equal(400, InfiniteDataManager.GetMoneyAmount());
		Assert.Equal(2, InfiniteDataManager.GetWorldLevel("Forest"));

		ui.StartPlaying();
		EngineHost.Step();
		Assert.Equal("Forest", Application.loadedLevelName);
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// Single throws unless exactly one displayer child is active, so reading this also asserts
	/// that one character is on show.
	/// </summary>
	static string Shown => M.displayer.characters.Single(c => c.activeSelf).name;
	/// <summary>
	/// The sum of every character's skin level. After a free and a paid summon it is 2, whether or
	/// not both gave the same character.
	/// </summary>
	static int SkinLevels => EndlessMenuScene.Characters.Sum(InfiniteDataManager.GetSkinLevel);

	/// <summary>The summon's reveal as its animations and the player's tap run it, until the shrine takes input again.</summary>
	static void RunSummonReveal(string name, string info) {
		// Input is off for the whole reveal. The prize texts are checked after 1.1 seconds, and
		// input must be back 2 seconds after the tap.
		Assert.False(M.eventSystem.activeSelf);
		EngineHost.Seconds(1.1f);
		Assert.Equal(name, M.shrineShop.buyInfo.prizeNameText.text);
		Assert.Equal(info, M.shrineShop.buyInfo.infoText.text);
		M.shrineEvents.StartWaitingForInput();
		Tap();
		EngineHost.Seconds(2);
		Assert.True(M.eventSystem.activeSelf);
	}

	[Fact]
	public void TheShrineGivesAFreeSummonThenSellsOnesForMoney() {
		InfiniteDataManager.AddMoney(1500);
		EndlessMenuScene.Load();
		Click(M.shrineButton);
		EngineHost.Step();
		Assert.False(M.mainMenu.activeSelf);
		Assert.False(M.summon.interactable);

		Click(M.freeSummon);
		string first = Shown;
		Assert.Equal(1, InfiniteDataManager.GetSkinLevel(first));
		Assert.False(M.selector.characters.Single(c => c.name == first).IsLocked);
		RunSummonReveal(first, "Summoned");
		Assert.False(M.freeSummon.gameObject.activeSelf);
		Assert.Equal(1500, InfiniteDataManager.GetMoneyAmount());
		Assert.False(InfiniteHelpers.IsFreeSummonAvailable());

		Click(M.summon);
		string second = Shown;
		Assert.Equal(500, InfiniteDataManager.GetMoneyAmount());
		Assert.Equal(2, SkinLevels);
		int level = InfiniteDataManager.GetSkinLevel(second);
		// A repeat of the first character raises it to level 2 and the info reads "Level 2"; a new
		// character reads "Summoned".
		RunSummonReveal(second, level > 1 ? "Level " + level : "Summoned");
		Assert.Equal(500, M.moneyText.Money);

		Click(M.back);
		Application.LoadLevel("Main Menu");
		EngineHost.Frames(2);
		Click(M.shrineButton);
		EngineHost.Step();
		Assert.False(M.freeSummon.gameObject.activeSelf);
		Assert.True(M.summon.interactable);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ALuckySummonFromForestKillsGivesARareCharacterOnce() {
		InfiniteDataManager.SetPreviousFreeGiftTime(DateTime.Now.AddHours(-1));
		InfiniteDataManager.ReportKills(ShrineShop.forestWorldName, 520, 500);
		FloatingShrineButton.openShrineWhenEnteringShop = true;
		EndlessMenuScene.Load();
		Assert.True(M.shrine.activeSelf);
		Assert.False(M.freeSummon.gameObject.activeSelf);

		Click(M.luckySummon);
		Assert.Equal("Golden Ninja", Shown);
		Assert.Equal(1, InfiniteDataManager.GetSkinLevel("Golden Ninja"));
		Assert.Equal(0, InfiniteDataManager.GetLuckySummons(ShrineShop.forestWorldName));
		RunSummonReveal("Golden Ninja", "Summoned");
		Assert.False(M.luckySummon.gameObject.activeSelf);
		Assert.Equal(0, InfiniteDataManager.GetMoneyAmount());
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>A drag of the carousel to x, then a release that lets it snap.</summary>
	static void Drag(float x) {
		// The area is moved directly while the mouse is held, as a drag would leave it, and after
		// the release the selector has a second to snap. From -280 it settles on -300 (Samurai);
		// from -590 it settles on -600 (Golden Ninja).
		Input.SetMouse(new Vector3(640, 360), true);
		M.scrollArea.anchoredPosition = new Vector2(x, 0);
		EngineHost.Step();
		Input.SetMouse(new Vector3(640, 360), false);
		EngineHost.Seconds(1);
	}

	[Fact]
	public void TheChosenCharacterIsSavedAsTheSkinAndShown() {
		InfiniteDataManager.SkinReceived("Samurai");
		InfiniteDataManager.SkinReceived("Samurai");
		EndlessMenuScene.Load();
		Assert.Equal("Ninja", M.nameText.text);
		Assert.True(M.select.gameObject.activeSelf);

		Drag(-280);
		Assert.Equal("Samurai", M.nameText.text);
		Assert.Equal("Level 2", M.levelText.text);
		Assert.Equal(-300, M.scrollArea.anchoredPosition.x, 0);
		Click(M.select);
		Assert.Equal("Samurai", InfiniteDataManager.GetSelectedSkin());
		Assert.Equal("Samurai", Shown);

		Drag(-590);
		Assert.Equal("???", M.nameText.text);
		Assert.False(M.select.gameObject.activeSelf);
		Assert.True(M.getAtShrine.gameObject.activeSelf);

		Application.LoadLevel("Main Menu");
		EngineHost.Frames(2);
		Assert.Equal(-300, M.scrollArea.anchoredPosition.x, 0);
		Assert.Equal("Samurai", M.nameText.text);
		Assert.Equal("Samurai", Shown);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void FreeMoneyIsGivenOnceThenWaitsOutItsPeriod() {
		EndlessMenuScene.Load();
		Click(M.shopButton);
		Assert.False(M.freeMoney.gameObject.activeSelf);

		InfiniteDataManager.RemoveAdsBought();
		Application.LoadLevel("Main Menu");
		EngineHost.Frames(2);
		Click(M.shopButton);
		EngineHost.Step();
		Click(M.freeMoneyButton);
		Assert.Equal(1000, InfiniteDataManager.GetMoneyAmount());
		Assert.NotEmpty(UnityEngine.Object.FindObjectsOfType<FlyingShopSpirit>());
		Assert.False(M.freeMoneyButton.interactable);
		EngineHost.Seconds(1);
		Assert.Equal("1000", M.moneyText.GetComponent<Text>().text);

		Application.LoadLevel("Main Menu");
		EngineHost.Frames(2);
		Click(M.shopButton);
		EngineHost.Step();
		Assert.False(M.freeMoneyButton.interactable);

		InfiniteDataManager.SetFreeMoneyTime(DateTime.Now.AddHours(-6.5));
		Application.LoadLevel("Main Menu");
		EngineHost.Frames(2);
		Click(M.shopButton);
		EngineHost.Step();
		Click(M.freeMoneyButton);
		Assert.Equal(2000, InfiniteDataManager.GetMoneyAmount());
		Assert.Empty(EngineHost.Errors);
	}
}
