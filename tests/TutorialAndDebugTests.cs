/*
 * Covers the tutorial flow and the debug and developer tools using small scenes built in code.
 * Each test boots the named scenes with a loading screen and registers builders that place only
 * the objects a script needs. It then loads a scene and steps frames or seconds. Keys are held for
 * one frame, and menu actions are called directly or pressed by label through GUI. Saved state is
 * checked through DataManager and InfiniteDataManager, and destroyed objects through Unity's
 * false-when-destroyed object test.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;
using static SettingsAndSoundScene;

/// <summary>Jobs 25 (tutorial) and 27 (debug and developer menus).</summary>
public class TutorialAndDebugTests : GameTest {
	/// <summary>The loading screen that the boot scene makes and keeps across scenes.</summary>
	static void Boot(params string[] scenes) {
		// The loading screen is made outside any scene builder, so loads never replace it.
		EngineHost.RegisterScenes(scenes);
		new GameObject("Loading Screen").AddComponent<LoadingScreen>();
	}

	static GameObject EventSystemObject() {
		var go = new GameObject("EventSystem") { tag = "Event System" };
		go.AddComponent<EventSystem>();
		return go;
	}

	/// <summary>
	/// Holds the key for one frame and releases it on the next, so a key-down check sees exactly
	/// one press.
	/// </summary>
	static void PressKey(KeyCode key) {
		Input.SetKey(key, true);
		EngineHost.Frames(1);
		Input.SetKey(key, false);
		EngineHost.Frames(1);
	}

	/// <summary>The endless main menu: the tutorial button's settings and the play button that the hack hides.</summary>
	static MainMenuSettings MainMenu() {
		MainMenuSettings settings = new GameObject("Settings").AddComponent<MainMenuSettings>();
		settings.eventSystem = EventSystemObject();
		new GameObject("Play Button").AddComponent<TutorialMenuButtonHack>();
		return settings;
	}

	/// <summary>The tutorial: the ninja runs right past the walk tutorial's off trigger and the pass trigger; at the end
	/// the forest door.</summary>
	static void Tutorial() {
		MainCamera();
		EventSystemObject();
		GameObject walkTutorial = new GameObject("Walk Tutorial");
		walkTutorial.AddComponent<Animator>();
		// The off trigger's target is the walk tutorial component, which the test later expects
		// removed.
		Box("Walk Tutorial Off", 2, 0, 1).AddComponent<WalkTutorialOffTrigger>().target = walkTutorial.AddComponent<WalkTutorial>();
		Box("Tutorial Passed", 5, 0, 1).AddComponent<TutorialPassTrigger>();
		Box("Ninja", 0, 0, 0.5f, new Vector2(6, 0)).tag = "Player";
		new GameObject("Forest Door").AddComponent<TutorialReplayHack>();
	}

	static void Forest() {
		SoundManagerObject();
		var randomizer = new GameObject("Background Randomizer");
		// The randomizer is built inactive and activated only after its lists are filled, so its
		// startup code sees them set.
		randomizer.SetActive(false);
		BackgroundRandomizer backgrounds = randomizer.AddComponent<BackgroundRandomizer>();
		backgrounds.backgrounds = new[] { new GameObject("Forest Background") };
		backgrounds.musics = new[] { "Music/Forest" };
		randomizer.SetActive(true);
	}

	[Fact]
	public void ANewPlayerIsSentThroughTheTutorialWhichTurnsOffItsHintsSavesThePassAndOpensTheForest() {
		Audio("Music/Forest");
		Boot("Start", "Main Menu", "Tutorial", "Forest");
		EngineHost.RegisterSceneBuilder("Main Menu", () => MainMenu());
		EngineHost.RegisterSceneBuilder("Tutorial", Tutorial);
		EngineHost.RegisterSceneBuilder("Forest", Forest);
		Application.LoadLevel("Main Menu");
		EngineHost.Frames(1);

		// For a new player the hack has removed the play button, so Find returns null.
		Assert.False(GameObject.Find("Play Button"));

		// Two frames cover the tutorial's load and first frame, by which time the walk tutorial
		// has been parented to the main camera.
		Object.FindObjectOfType<MainMenuSettings>().StartTutorial();
		EngineHost.Frames(2);
		GameObject walkTutorial = GameObject.Find("Walk Tutorial");

		Assert.Equal("Tutorial", Application.loadedLevelName);
		Assert.Same(Camera.main.transform, walkTutorial.transform.parent);

		// After half a second the ninja is past the off trigger: the hint fades out and loses its
		// WalkTutorial component, but the tutorial is not yet passed.
		EngineHost.Seconds(0.5f);

		Assert.True(walkTutorial.GetComponent<Animator>().GetBool("Fade Out"));
		Assert.Null(walkTutorial.GetComponent<WalkTutorial>());
		Assert.False(InfiniteDataManager.IsTutorialPassed());

		// Another half second carries the ninja through the pass trigger, which saves the pass.
		EngineHost.Seconds(0.5f);

		Assert.True(InfiniteDataManager.IsTutorialPassed());

		// In the forest, the randomizer's only music starts playing.
		Object.FindObjectOfType<TutorialReplayHack>().EnterForest();
		EngineHost.Frames(2);

		Assert.Equal("Forest", Application.loadedLevelName);
		Assert.True(Sound("Music/Forest").IsPlaying);

		// Once the tutorial is passed, the main menu keeps its play button.
		Application.LoadLevel("Main Menu");
		EngineHost.Frames(1);

		Assert.True(GameObject.Find("Play Button"));
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>A story level whose camera holds the input manager and the debug menu.</summary>
	static void DebugLevel() {
		Camera camera = MainCamera();
		camera.gameObject.AddComponent<InputManager>();
		camera.gameObject.AddComponent<DebugMenu>().buttonHeight = 0.1f;
	}

	[Fact]
	public void TheDebugMenuPausesOnEscapeResumesAndRestartsTheLevel() {
		Boot("Start", "Level 1", "Level Selection");
		EngineHost.RegisterSceneBuilder("Level 1", DebugLevel);
		Application.LoadLevel("Level 1");
		EngineHost.Frames(2);
		InputManager input = Object.FindObjectOfType<InputManager>();

		// Escape pauses the game: time scale 0 and InputManager input off; Resume Game restores
		// both.
		PressKey(KeyCode.Escape);

		Assert.Equal((0f, false), (Time.timeScale, input.inputOn));

		GUI.Press("Resume Game");
		EngineHost.Frames(1);

		Assert.Equal((1f, true), (Time.timeScale, input.inputOn));

		PressKey(KeyCode.Escape);
		// Restart Level reloads the level, destroying the old InputManager, and leaves time at
		// scale 1.
		GUI.Press("Restart Level");
		EngineHost.Frames(1);

		Assert.Equal("Level 1", Application.loadedLevelName);
		Assert.False(input);
		Assert.Equal(1f, Time.timeScale);
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData("Restart Entire Game", "Start")]
	[InlineData("Enter Level Selection", "Level Selection")]
	public void TheDebugMenusOtherButtonsLoadTheirScene(string button, string scene) {
		Boot("Start", "Level 1", "Level Selection");
		EngineHost.RegisterSceneBuilder("Level 1", DebugLevel);
		Application.LoadLevel("Level 1");
		EngineHost.Frames(2);

		// The Pause key opens the menu too; each labelled button loads its scene with time scale
		// back at 1.
		PressKey(KeyCode.Pause);
		GUI.Press(button);
		EngineHost.Frames(1);

		Assert.Equal((scene, 1f), (Application.loadedLevelName, Time.timeScale));
	}

	/// <summary>The story map with the hidden developer menu: its canvas, the level slider and its text.</summary>
	static DeveloperMenu MapWithDeveloperMenu() {
		DeveloperMenu menu = new GameObject("Developer Menu").AddComponent<DeveloperMenu>();
		menu.canvas = new GameObject("Developer Canvas").AddComponent<Canvas>();
		// The canvas starts inactive so the open on five touches can be seen.
		menu.canvas.gameObject.SetActive(false);
		menu.slider = new GameObject("Level Slider").AddComponent<Slider>();
		menu.text = new GameObject("Level Text").AddComponent<Text>();
		return menu;
	}

	[Fact]
	public void TheDeveloperMenuOpensOnFiveTouchesSetsTheHighestLevelAndClearsSavedData() {
		Boot("Start", "Map");
		EngineHost.RegisterSceneBuilder("Map", () => MapWithDeveloperMenu());
		Application.LoadLevel("Map");
		EngineHost.Frames(2);
		DeveloperMenu menu = Object.FindObjectOfType<DeveloperMenu>();

		// Five touches held for one frame open the developer canvas; the touches are cleared
		// afterwards.
		Input.SetTouches(new Touch[5]);
		EngineHost.Frames(1);
		Input.SetTouches();
		Assert.True(menu.canvas.gameObject.activeSelf);

		// A slider value of 7 shows as the label, a line break and 7, and SetHighestLevel saves 7.
		menu.slider.value = 7;
		menu.RefreshTextValue();
		menu.SetHighestLevel();
		// A frame after CloseMenu the held menu reports destroyed, so a fresh one is looked up
		// before it is used again.
		menu.CloseMenu();
		EngineHost.Frames(1);

		Assert.Equal("Set highest passed level:\n7", menu.text.text);
		Assert.Equal(7, DataManager.GetHighestPassedLevel());
		Assert.False(menu);

		menu = Object.FindObjectOfType<DeveloperMenu>();
		// The M key opens the menu as well; clearing saved data resets the highest passed level to
		// -1.
		PressKey(KeyCode.M);
		menu.ClearPlayerPrefs();
		menu.CloseMenu();
		EngineHost.Frames(1);

		Assert.Equal(-1, DataManager.GetHighestPassedLevel());
		Assert.False(menu);
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>The endless main menu: the money text, and the development menu (closed) with its slider, money text and
	/// the character selector's characters.</summary>
	static InfiniteDevelopmentMenu MenuWithDevelopmentMenu() {
		var money = new GameObject("Money");
		// The money object stays inactive until its spirit icon is set.
		money.SetActive(false);
		money.AddComponent<Text>();
		money.AddComponent<MoneyText>().spirit = new GameObject("Spirit Icon").transform;
		money.SetActive(true);
		var selector = new GameObject("Character Selector");
		// The selector stays inactive while its two characters are added to its list.
		selector.SetActive(false);
		CharacterSelector characters = selector.AddComponent<CharacterSelector>();
		foreach (string name in new[] { "Ninja", "Samurai" }) {
			var character = new GameObject(name);
			character.transform.SetParent(selector.transform);
			characters.characters.Add(character.AddComponent<MenuCharacter>());
		}
		var go = new GameObject("Development Menu");
		// Built inactive, so the menu starts closed until Open is called.
		go.SetActive(false);
		InfiniteDevelopmentMenu menu = go.AddComponent<InfiniteDevelopmentMenu>();
		menu.moneyText = new GameObject("Money Amount").AddComponent<Text>();
		menu.slider = new GameObject("Money Slider").AddComponent<Slider>();
		menu.characterSelector = characters;
		return menu;
	}

	[Fact]
	public void TheEndlessDevelopmentMenuSetsMoneyUnlocksEverySkinAndClearsData() {
		Boot("Start", "Main Menu");
		InfiniteDevelopmentMenu menu = null;
		EngineHost.RegisterSceneBuilder("Main Menu", () => menu = MenuWithDevelopmentMenu());
		Application.LoadLevel("Main Menu");
		EngineHost.Frames(1);

		menu.Open();
		// The text shows 5000.7 as set, but SetMoney stores only the whole part, 5000, and the
		// money text updates within a frame.
		menu.slider.value = 5000.7f;
		menu.RefreshTextValue();
		Assert.Equal("5000.7", menu.moneyText.text);
		menu.SetMoney();
		EngineHost.Frames(1);

		Assert.Equal((5000, "5000"), (InfiniteDataManager.GetMoneyAmount(), GameObject.Find("Money").GetComponent<Text>().text));

		// Both selector characters reach skin level 1.
		menu.UnlockAllCharacters();
		EngineHost.Frames(1);

		Assert.Equal((1, 1), (InfiniteDataManager.GetSkinLevel("Ninja"), InfiniteDataManager.GetSkinLevel("Samurai")));

		// ClearData resets money and skin levels to 0, and the money text shows 0.
		menu.ClearData();
		EngineHost.Frames(1);

		Assert.Equal((0, 0, "0"), (InfiniteDataManager.GetMoneyAmount(), InfiniteDataManager.GetSkinLevel("Ninja"), GameObject.Find("Money").GetComponent<Text>().text));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void KeysAAndDChangeTheLevelWrappingAtBothEnds() {
		string[] scenes = { "Start", "Level 1", "Level 2" };
		Boot(scenes);
		// Each scene gets its own changer, so the keys keep working after every load.
		foreach (string scene in scenes) EngineHost.RegisterSceneBuilder(scene, () => new GameObject("Level Changer").AddComponent<ChangeLevelsViaKeyboard>());
		Application.LoadLevel("Level 2");
		EngineHost.Frames(1);
		var visited = new List<string>();

		// From Level 2, D wraps forward to Start, A from Start wraps back to Level 2, and a second
		// A goes on to Level 1.
		foreach (KeyCode key in new[] { KeyCode.D, KeyCode.A, KeyCode.A }) {
			PressKey(key);
			visited.Add(Application.loadedLevelName);
		}

		Assert.Equal(new[] { "Start", "Level 2", "Level 1" }, visited);
	}
}
