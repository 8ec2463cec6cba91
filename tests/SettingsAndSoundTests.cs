/*
 * Tests the translation, mute-setting and audio components against language files written by the
 * constructor and a Fabric hierarchy built by SettingsAndSoundScene. Components whose fields their
 * start-up code reads are added to inactive objects and activated after wiring, as the scenes
 * deliver them. The language tests check texts, fonts, font sizes and flags after each switch, and
 * that the choice is saved. The sound tests check which audio component plays or is muted, and
 * that saved mute choices come back after AppStart. Each test ends with an empty host error list.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SmartLocalization;
using SmartLocalization.Editor;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static SettingsAndSoundScene;

/// <summary>Jobs 23 (settings: language, music and effects mute) and 24 (sound and music).</summary>
public class SettingsAndSoundTests : GameTest {
	/// <summary>
	/// Two distinct font objects, so Assert.Same can tell which font a text got: latin is the
	/// default, japanese the font mapped to ja.
	/// </summary>
	readonly Font latin = new Font(), japanese = new Font();

	/// <summary>
	/// German has no To be continued... key, and the story map's Russian flag has no language file
	/// at all.
	/// </summary>
	public SettingsAndSoundTests() {
		LanguageFiles(
			"en-US: Loading=Loading...|To be continued...=To be continued...|Sewers=Sewers|Play=Play|Settings=Settings",
			"ja: Loading=ロード中|To be continued...=つづく|Sewers=下水道|Play=プレイ|Settings=設定",
			"de: Loading=Laden...|Sewers=Kanalisation|Play=Spielen|Settings=Einstellungen");
	}

	static Text Label(string text, int size) {
		Text label = new GameObject(text).AddComponent<Text>();
		label.text = text;
		label.fontSize = size;
		return label;
	}

	/// <summary>
	/// Each flag sprite is named after its language code, so tests read the shown flag through the
	/// sprite's name.
	/// </summary>
	static LanguageAndSprite[] Flags(params string[] codes) =>
		Array.ConvertAll(codes, code => new LanguageAndSprite { language = code, sprite = new Sprite { name = code } });

	/// <summary>The translation manager as the scene or prefab holds it, awake once its fields are set.</summary>
	void TranslationManagerIn(GameObject go) {
		bool active = go.activeSelf;
		go.SetActive(false);
		TranslationManager manager = go.AddComponent<TranslationManager>();
		manager.changeLanguageAtStart = true;
		manager.defaultFont = latin;
		// With fontScale 1.5, a Japanese text of size 20 becomes 30 and one of 30 becomes 45, as
		// the tests assert.
		manager.fonts = new[] { new FontAndLanguage { language = "ja", font = japanese, fontScale = 1.5f } };
		go.SetActive(active);
	}

	/// <summary>The story map's language button: level names, the loading and to-be-continued texts, the flags
	/// (Russian has no language file), and the translation manager prefab it makes when none is alive.</summary>
	LanguageButton StoryMap(out Text levelName, out Text loading) {
		GameObject prefab = EngineHost.Prefab("Translation Manager");
		TranslationManagerIn(prefab);
		levelName = Label("Sewers", 20);
		loading = Label("", 30);
		var button = new GameObject("Language Button");
		button.SetActive(false);
		LanguageButton languageButton = button.AddComponent<LanguageButton>();
		languageButton.translationManagerPrefab = prefab.transform;
		languageButton.levelNameTexts = new List<Text> { levelName };
		languageButton.loadingScreenText = loading;
		languageButton.toBeContinuedText = Label("", 10);
		languageButton.defaultFont = latin;
		languageButton.levelFontSize = 20;
		languageButton.loadingFontSize = 30;
		languageButton.toBeContinuedSize = 10;
		// With the order en-US, ru, ja, switching from ja wraps round to en-US, which is what the
		// switch test expects.
		languageButton.flags = Flags("en-US", "ru", "ja");
		languageButton.flagImage = new GameObject("Flag").AddComponent<Image>();
		button.SetActive(true);
		return languageButton;
	}

	[Fact]
	public void TheStoryLanguageButtonStartsInTheSystemLanguageThenSwitchesSavesAndIsKept() {
		Application.systemLanguage = SystemLanguage.Japanese;
		LanguageButton button = StoryMap(out Text levelName, out Text loading);
		// Two frames let the button's manager come up and take Japanese from the system language.
		EngineHost.Frames(2);

		Assert.Equal(("下水道", "ロード中"), (levelName.text, loading.text));
		Assert.Same(japanese, levelName.font);
		// 20 × 1.5 = 30 for the level name and 30 × 1.5 = 45 for the loading text.
		Assert.Equal((30, 45), (levelName.fontSize, loading.fontSize));
		Assert.Equal("ja", button.flagImage.sprite.name);

		button.ChangeLanguage();

		Assert.Equal(("Sewers", "Loading..."), (levelName.text, loading.text));
		Assert.Same(latin, levelName.font);
		Assert.Equal((20, 30), (levelName.fontSize, loading.fontSize));
		Assert.Equal("en-US", button.flagImage.sprite.name);
		Assert.Equal("en-US", DataManager.GetLanguage());

		// After the reset, the system language is Japanese again, yet the saved en-US choice is
		// expected to win.
		EngineHost.Reset();
		Application.systemLanguage = SystemLanguage.Japanese;
		StoryMap(out levelName, out loading);
		EngineHost.Frames(1);

		Assert.Equal("Sewers", levelName.text);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheEndlessLanguageButtonSwitchesEveryMenuTextAndSavesTheChoice() {
		TranslationManagerIn(new GameObject("Translation Manager"));
		Text play = Label("Play", 20);
		play.gameObject.AddComponent<TranslatableUIText>();
		Text settings = Label("", 20);
		// This text is keyed through LocalizedText rather than the button's element list, yet it
		// is expected to follow each switch too.
		settings.gameObject.AddComponent<LocalizedText>().localizedKey = "Settings";
		var button = new GameObject("Language Button");
		button.SetActive(false);
		InfiniteLanguageButton languageButton = button.AddComponent<InfiniteLanguageButton>();
		languageButton.flags = Flags("en-US", "ja");
		languageButton.flagImage = new GameObject("Flag").AddComponent<Image>();
		languageButton.translatableElements = new TranslatableElement[] { play.GetComponent<TranslatableUIText>() };
		button.SetActive(true);
		EngineHost.Frames(1);

		Assert.Equal(("Play", "Settings", "en-US"), (play.text, settings.text, languageButton.flagImage.sprite.name));

		languageButton.ChangeLanguage();

		Assert.Equal(("プレイ", "設定", "ja"), (play.text, settings.text, languageButton.flagImage.sprite.name));
		Assert.Same(japanese, play.font);
		// The size 20 scaled by ja's 1.5.
		Assert.Equal(30, play.fontSize);
		Assert.Equal("ja", DataManager.GetLanguage());

		// A second switch wraps from ja back to en-US, restoring the latin font and size 20.
		languageButton.ChangeLanguage();

		Assert.Equal(("Play", "Settings", 20), (play.text, settings.text, play.fontSize));
		Assert.Same(latin, play.font);
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>The endless menu's settings: the audio, a music button and an effects button.</summary>
	static (MusicButton, SFXButton) SettingsMenu() {
		// Makes the click and menu music events and a sound manager. The effects button sits under
		// the same inactive parent, so both buttons wake together when it is activated.
		Audio("Menu/Click", "Music/Menu");
		SoundManagerObject();
		var go = new GameObject("Settings");
		go.SetActive(false);
		MusicButton music = go.AddComponent<MusicButton>();
		music.image = go.AddComponent<Image>();
		(music.musicOnSprite, music.musicOffSprite) = (new Sprite { name = "music on" }, new Sprite { name = "music off" });
		var effectsGo = new GameObject("Effects");
		effectsGo.transform.SetParent(go.transform);
		SFXButton effects = effectsGo.AddComponent<SFXButton>();
		effects.image = effectsGo.AddComponent<Image>();
		(effects.soundsOnButton, effects.soundsOffButton) = (new Sprite { name = "sounds on" }, new Sprite { name = "sounds off" });
		go.SetActive(true);
		return (music, effects);
	}

	[Fact]
	public void TheMusicAndEffectsButtonsMuteSaveAndTheChoiceIsRestoredNextTime() {
		var (music, effects) = SettingsMenu();
		EngineHost.Frames(1);
		// The menu music plays before muting, and the click is played after, while effects are
		// already muted.
		SoundManager.PlaySound("Music/Menu");

		music.ToggleMute();
		effects.ToggleMute();
		SoundManager.PlaySound("Menu/Click");

		Assert.True(Sound("Music/Menu").Muted && Sound("Menu/Click").Muted);
		Assert.Equal(("music off", "sounds off"), (music.image.sprite.name, effects.image.sprite.name));
		Assert.True(InfiniteDataManager.IsMusicMuted() && InfiniteDataManager.IsSFXMuted());

		// After AppStart and a fresh menu, the saved mute choices must reach SoundManager and both
		// buttons' sprites.
		AppStart();
		(music, effects) = SettingsMenu();
		EngineHost.Frames(1);

		Assert.True(SoundManager.MusicMuted && SoundManager.SoundEffectsMuted);
		Assert.Equal(("music off", "sounds off"), (music.image.sprite.name, effects.image.sprite.name));

		music.ToggleMute();
		effects.ToggleMute();

		// Toggling both again unmutes the two sounds, shows the on sprites and clears the saved
		// flags.
		Assert.False(Sound("Music/Menu").Muted || Sound("Menu/Click").Muted);
		Assert.Equal(("music on", "sounds on"), (music.image.sprite.name, effects.image.sprite.name));
		Assert.False(InfiniteDataManager.IsMusicMuted() || InfiniteDataManager.IsSFXMuted());
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>A story level: camera, manager, sound manager, its song, the ninja running right through a waterfall's
	/// sound area and into sewer water, and the core guard's spinning part whose sound follows its speed.</summary>
	static Manager Level(string song, string songStop) {
		MainCamera();
		Manager manager = new GameObject("Manager").AddComponent<Manager>();
		SoundManagerObject();
		var songObject = new GameObject("Song") { tag = "Song" };
		LevelSong levelSong = songObject.AddComponent<LevelSong>();
		(levelSong.startEvent, levelSong.stopEvent) = (song, songStop);
		// The ninja starts at x = -1, half a unit wide, moving right at 6 units per second with no
		// gravity. The waterfall area spans 1.5 to 2.5 and the water 4.5 to 5.5.
		GameObject ninja = Box("Ninja", -1, 0, 0.5f, new Vector2(6, 0));
		ninja.tag = "Player";
		GameObject waterfall = Box("Waterfall", 2, 0, 1);
		SoundTriggerArea area = waterfall.AddComponent<SoundTriggerArea>();
		(area.soundParent, area.playEvent, area.stopEvent) = (waterfall, "Level/Waterfall", "Level/Waterfall Stop");
		GenericSoundTrigger water = Box("Water", 5, 0, 1).AddComponent<GenericSoundTrigger>();
		(water.counterPart, water.enterSound, water.exitSound) = (ninja, "Ninja/Splash", "Ninja/Out Of Water");
		// The guard sits at y = 10, away from the ninja's path, kinematic with an angular velocity
		// of 600.
		GameObject guard = Box("Core Guard", 0, 10, 1, Vector2.zero);
		guard.GetComponent<Rigidbody2D>().isKinematic = true;
		guard.GetComponent<Rigidbody2D>().angularVelocity = 600;
		CoreGuardRotationSounds spin = guard.AddComponent<CoreGuardRotationSounds>();
		(spin.soundEvent, spin.pitchChangeEvent) = ("Level/Spin", "Level/Spin");
		return manager;
	}

	[Fact]
	public void ALevelsMusicAndSoundsPlayThroughFabricStopOnADeathRestartAndComeBackAfterIt() {
		Audio("Music/Sewer", "Music/Sewer Stop", "Music/Forest", "Music/Forest Stop", "Music/Boss", "Music/Boss Stop", "Music/Boss 2",
			"Level/Waterfall", "Level/Waterfall Stop", "Level/Spin", "Ninja/Splash", "Ninja/Out Of Water");
		EngineHost.RegisterScenes("Start", "Level 1", "Level 2");
		EngineHost.RegisterSceneBuilder("Level 1", () => Level("Music/Sewer", "Music/Sewer Stop"));
		EngineHost.RegisterSceneBuilder("Level 2", () => Level("Music/Forest", "Music/Forest Stop"));
		// Index 1 builds Level 1 with the sewer song. Within the next half second the ninja's
		// right edge (-0.75 + 6t) reaches the waterfall at t = 0.375, so the waterfall sound is
		// playing.
		Application.LoadLevel(1);
		EngineHost.Frames(1);
		EngineHost.Seconds(0.5f);

		Assert.True(Sound("Music/Sewer").IsPlaying);
		Assert.Equal(new[] { GameObject.Find("Waterfall") }, Sound("Level/Waterfall").Playing);
		// The spinning guard is expected to give the Spin sound a pitch of 1 + 12 × 0.1 = 2.2,
		// within three decimals.
		Assert.Equal(1 + 12 * 0.1f, Sound("Level/Spin").Pitch, 3);

		// By about 1.3 s the ninja's left edge is at -1.25 + 6 × 1.3 = 6.55, past the waterfall's
		// 2.5 and the water's 5.5. By then the waterfall stop, the splash and the out-of-water
		// sounds have all played.
		EngineHost.Seconds(0.8f);

		Assert.Equal(new[] { GameObject.Find("Waterfall") }, Sound("Level/Waterfall Stop").Playing);
		Assert.Equal(new[] { GameObject.Find("Ninja") }, Sound("Ninja/Splash").Playing);
		Assert.Equal(new[] { GameObject.Find("Ninja") }, Sound("Ninja/Out Of Water").Playing);

		GameObject guard = GameObject.Find("Core Guard");
		// The hard restart brings in a new guard and stops the spin and waterfall sounds. After
		// 0.2 s the spin plays again, on the new guard.
		UnityEngine.Object.FindObjectOfType<Manager>().HardRestartLevel();
		EngineHost.Frames(2);

		Assert.NotSame(guard, GameObject.Find("Core Guard"));
		Assert.False(Sound("Level/Spin").IsPlaying || Sound("Level/Waterfall").IsPlaying);

		EngineHost.Seconds(0.2f);

		Assert.Equal(new[] { GameObject.Find("Core Guard") }, Sound("Level/Spin").Playing);

		// Loading Level 2 is expected to play the sewer's stop event and the forest song.
		Application.LoadLevel(2);
		EngineHost.Frames(2);

		Assert.True(Sound("Music/Sewer Stop").IsPlaying && Sound("Music/Forest").IsPlaying);

		SongLock bossSong = new GameObject("Boss Song").AddComponent<SongLock>(), secondBossSong = new GameObject("Boss Song 2").AddComponent<SongLock>();
		(bossSong.musicEvent, bossSong.musicStopEvent, secondBossSong.musicEvent) = ("Music/Boss", "Music/Boss Stop", "Music/Boss 2");
		// The first lock to play holds the music, so the second PlayMusic is ignored.
		bossSong.PlayMusic();
		secondBossSong.PlayMusic();

		Assert.True(Sound("Music/Boss").IsPlaying);
		Assert.False(Sound("Music/Boss 2").IsPlaying);

		// Releasing the first lock plays its stop event. Only after that does the second lock's
		// song start.
		bossSong.ReleaseLock();
		secondBossSong.PlayMusic();
		secondBossSong.ReleaseLock();

		Assert.True(Sound("Music/Boss Stop").IsPlaying && Sound("Music/Boss 2").IsPlaying);
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// The volume and playOnAwake are set while the object is inactive, before Song's start-up code
	/// runs.
	/// </summary>
	static AudioSource SongObject(string name, bool playOnAwake, float volume) {
		var go = new GameObject(name);
		go.SetActive(false);
		go.AddComponent<AudioSource>().volume = volume;
		go.AddComponent<Song>().playOnAwake = playOnAwake;
		go.SetActive(true);
		return go.GetComponent<AudioSource>();
	}

	[Fact]
	public void SongsCrossfadeOnTheirSignalAndBackFollowTheMuteAndStopByFadingOut() {
		AudioSource level = SongObject("Level Song", true, 0.8f), boss = SongObject("Boss Song", false, 0.6f);
		EngineHost.Frames(1);

		Assert.True(level.isPlaying && !boss.isPlaying);
		Assert.Equal(0.8f, level.volume);

		// ChangeSong on the boss song starts a crossfade. At 0.5 s the level song is expected near
		// 0.3 and the boss near 0.5; at 1 s they are exactly 0 and the boss's own 0.6.
		new Signal { target = boss.gameObject, method = "ChangeSong" }.Invoke();
		EngineHost.Seconds(0.5f);

		Assert.True(boss.isPlaying);
		Assert.InRange(level.volume, 0.25f, 0.35f);
		Assert.InRange(boss.volume, 0.45f, 0.55f);

		EngineHost.Seconds(0.5f);

		Assert.Equal((0f, 0.6f), (level.volume, boss.volume));

		// Muting drops the playing boss song to 0 within two frames, and unmuting brings back its
		// 0.6.
		Song.mute = true;
		EngineHost.Frames(2);
		Assert.Equal(0f, boss.volume);
		Song.mute = false;
		EngineHost.Frames(2);
		Assert.Equal(0.6f, boss.volume);

		// The signal on the level song crossfades back: after a second, the level is at its 0.8
		// and the boss at 0.
		new Signal { target = level.gameObject, method = "ChangeSong" }.Invoke();
		EngineHost.Seconds(1f);
		Assert.Equal((0.8f, 0f), (level.volume, boss.volume));

		// StopPlaying fades the current level song to 0 within a second.
		Song.StopPlaying();
		EngineHost.Seconds(1f);

		Assert.Equal(0f, level.volume);
		Assert.Empty(EngineHost.Errors);
	}
}
