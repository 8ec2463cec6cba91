/*
 * Drives story mode end to end through the engine host. Each test registers a scene setup and
 * boots with Program.Main, then works the loaded level or map through its buttons, taps and timed
 * steps. It checks the screens, the time scale, and what DataManager and the sound settings have
 * saved. Tests that start mid-game seed DataManager before booting, and the asserted scene names
 * show the boot opening the level after the highest passed one. Level and map objects are re-read
 * from Loaded, Map or Sequences after every load, because a load replaces them. Every test ends by
 * asserting that the engine host logged no errors.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static StoryProgressScene;

/// <summary>Jobs 7 to 10: the level's exit and results, the pause menu, the story map and the sequence map, each from
/// the start of the game with its saved progress.</summary>
public class StoryProgressTests : GameTest {
	/// <summary>
	/// Clicks a world point: the camera converts it to screen space, the button is held for one
	/// engine step and released on the next, so input code sees the press and the release in
	/// separate frames.
	/// </summary>
	static void Tap(Camera camera, Vector3 world) {
		Vector3 screen = camera.WorldToScreenPoint(world);
		Input.SetMouse(screen, true);
		EngineHost.Step();
		Input.SetMouse(screen, false);
		EngineHost.Step();
	}

	[Fact]
	public void TheExitGrantsStarsSavesABetterTimeAndProgressThenReplaysOrGoesToTheMap() {
		Register(BuildStoryMap);
		// A zero return shows that boot completed; with nothing saved it lands in Level 1, which
		// the later reload confirms.
		Assert.Equal(0, Program.Main());
		ProgressLevel level = Loaded;

		WalkIntoExit(level);
		Assert.True(level.screen.enabled);
		// The target time is formatted as minutes, seconds and hundredths, the same format that
		// shows 12.34 as 0:12.34.
		Assert.Equal("0:05.00", level.screen.targetTimeText.text);
		PlayResults(level);
		float best = level.score.CurrentTime;
		Assert.Equal(Helpers.TimeToString(best), level.timeText.text.text);
		// A first pass raises the highest passed level to 1 and saves two stars and this run's
		// time as the Level 1 best.
		Assert.Equal(1, DataManager.GetHighestPassedLevel());
		Assert.Equal(2, DataManager.GetLevelStars("Level 1"));
		Assert.Equal(best, DataManager.GetLevelTime("Level 1"));
		Assert.True(level.newBestTime.activeSelf);
		// The ninja ends on the exit's stand spot, within 0.1 units on x.
		Assert.Equal(level.exit.ninjaStandSpot.position.x, level.ninja.transform.position.x, 0.1f);

		// Replay reloads on the next step, so Loaded then returns a new level object and the old
		// reference must be replaced.
		level.replay.onClick.Invoke();
		EngineHost.Step();
		Assert.NotSame(level, Loaded);
		level = Loaded;
		Assert.Equal("Level 1", Application.loadedLevelName);
		// Waiting five seconds first makes this run slower, so the saved best time and stars must
		// stay as they were and the new-best marker stays hidden.
		EngineHost.Seconds(5);
		WalkIntoExit(level);
		PlayResults(level);
		Assert.True(level.score.CurrentTime > best);
		Assert.False(level.newBestTime.activeSelf);
		Assert.Equal(best, DataManager.GetLevelTime("Level 1"));
		Assert.Equal(2, DataManager.GetLevelStars("Level 1"));

		// The loading screen shows at once, and the Map scene is loaded one step later.
		level.toMap.onClick.Invoke();
		Assert.True(LoadingScreen.Loading);
		EngineHost.Step();
		Assert.Equal("Map", Application.loadedLevelName);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void PauseStopsTimeAndTheMenuResumesMutesRestartsAndGoesToTheMap() {
		Register(BuildStoryMap);
		Program.Main();
		ProgressLevel level = Loaded;
		// Half a second of play gives the clock a nonzero time to freeze.
		EngineHost.Seconds(0.5f);

		// Tapping pause swaps the pause button for the menu and sets the time scale to 0, so the
		// clock does not move during the following second.
		Tap(level.camera, level.pause.transform.position);
		Assert.True(level.menu.gameObject.activeSelf);
		Assert.False(level.pause.gameObject.activeSelf);
		Assert.Equal(0, Time.timeScale);
		float clock = level.score.CurrentTime;
		EngineHost.Seconds(1);
		Assert.Equal(clock, level.score.CurrentTime);

		// Each toggle mutes its channel in SoundManager, swaps its button to the mute sprite and
		// is also stored through InfiniteDataManager.
		level.sound.onClick.Invoke();
		level.music.onClick.Invoke();
		Assert.True(SoundManager.SoundEffectsMuted);
		Assert.True(SoundManager.MusicMuted);
		Assert.Same(level.menu.soundsMuteSprite, level.menu.soundButton.overrideSprite);
		Assert.Same(level.menu.musicMuteSprite, level.menu.musicButton.overrideSprite);
		Assert.True(InfiniteDataManager.IsSFXMuted());
		Assert.True(InfiniteDataManager.IsMusicMuted());

		// Play hides the menu buttons; the loop then drives the countdown from 3 down to 1 by
		// hand, one second apart, and the clock stays frozen throughout.
		level.play.onClick.Invoke();
		Assert.False(level.menu.buttons.activeSelf);
		for (int i = 3; i > 0; i--) {
			level.countdown.Countdown(i);
			EngineHost.Seconds(1);
		}
		Assert.Equal("1", level.countdown.text.text);
		Assert.Equal(clock, level.score.CurrentTime);
		// Only ResumeGame restores time scale 1, hides the menu and brings back the pause button,
		// after which the clock advances again.
		level.countdown.ResumeGame();
		EngineHost.Seconds(0.5f);
		Assert.Equal(1, Time.timeScale);
		Assert.False(level.menu.gameObject.activeSelf);
		Assert.True(level.pause.gameObject.activeSelf);
		Assert.True(level.score.CurrentTime > clock);

		Tap(level.camera, level.pause.transform.position);
		level.restart.onClick.Invoke();
		EngineHost.Step();
		level.overlay.overlay.color = Color.black; // the overlay's "Fade In" animation, at its end
		// With the overlay forced to its faded end, two frames let the restart reload the level,
		// so Loaded must be read again.
		EngineHost.Frames(2);
		Assert.NotSame(level, Loaded);
		level = Loaded;
		EngineHost.Seconds(0.5f);
		// Both mute settings survive the restart.
		Assert.True(level.score.CurrentTime > 0);
		Assert.True(SoundManager.SoundEffectsMuted);
		Assert.True(SoundManager.MusicMuted);

		// Pausing again and pressing both toggles unmutes both channels, so each button flips its
		// setting rather than only setting it.
		Tap(level.camera, level.pause.transform.position);
		level.sound.onClick.Invoke();
		level.music.onClick.Invoke();
		Assert.False(SoundManager.SoundEffectsMuted || SoundManager.MusicMuted);
		Assert.False(InfiniteDataManager.IsSFXMuted() || InfiniteDataManager.IsMusicMuted());
		// Leaving for the map from the paused menu still leaves the time scale at 1 there.
		level.menuMap.onClick.Invoke();
		EngineHost.Step();
		Assert.Equal("Map", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheAppPausedWhileTheNextSceneLoadsLeavesItRunning() {
		Register(BuildStoryMap);
		Program.Main();
		ProgressLevel level = Loaded;
		WalkIntoExit(level);
		PlayResults(level);

		// The app pause message arrives while the replayed scene is still loading; the new level
		// must still run at time scale 1 with its clock moving.
		level.replay.onClick.Invoke();
		level.pauseActivator.SendMessage("OnApplicationPause", true);
		EngineHost.Seconds(0.5f);
		Assert.Equal(1, Time.timeScale);
		Assert.True(Loaded.score.CurrentTime > 0);
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// Counts the active star objects, which is how map buttons and sequence starters show a
	/// level's stars.
	/// </summary>
	static int Shown(Component[] stars) => stars.Count(s => s.gameObject.activeSelf);

	[Fact]
	public void TheMapOpensLevelsByProgressUnlocksTheNewOneSwitchesSectionsAndLoadsAChosenLevel() {
		// Level 1 is saved as passed with three stars and 12.34 seconds, so boot opens Level 2.
		DataManager.SetHighestLevel(1);
		DataManager.SetLevelStars("Level 1", 3);
		DataManager.SetLevelTime("Level 1", 12.34f);
		Register(BuildStoryMap);
		Program.Main();
		Assert.Equal("Level 2", Application.loadedLevelName);
		WalkIntoExit(Loaded);
		PlayResults(Loaded);
		Loaded.toMap.onClick.Invoke();
		EngineHost.Step();

		// After Level 2 is passed, the first four buttons show 3, 2, 0 and 0 stars, only the two
		// passed levels start out playable, and the fifth button is hidden.
		LevelButton[] b = Map.buttons;
		Assert.Equal(new[] { 3, 2, 0, 0 }, b.Take(4).Select(x => Shown(x.stars)));
		Assert.Equal(new[] { true, true, false, false }, b.Take(4).Select(x => x.button.interactable));
		Assert.False(b[4].gameObject.activeSelf);
		// After 2.5 seconds the newly reached Level 3 has been unlocked while Level 4 stays
		// locked, and the scroller sits at x = -600 to three decimals.
		EngineHost.Seconds(2.5f);
		Assert.True(b[2].button.interactable);
		Assert.False(b[3].button.interactable);
		Assert.Equal(-600, Map.scroller.anchoredPosition.x, 3);

		// During the 1.5-second switch the blocker is enabled; afterwards the shop shows, the
		// levels are hidden and the blocker is off, and back reverses the switch.
		Map.toShop.onClick.Invoke();
		Assert.True(Map.blocker.enabled);
		EngineHost.Seconds(1.5f);
		Assert.True(Map.shop.activeSelf);
		Assert.False(Map.levels.activeSelf);
		Assert.False(Map.blocker.enabled);
		Map.back.onClick.Invoke();
		EngineHost.Seconds(1.5f);
		Assert.True(Map.levels.activeSelf);

		// The first press only selects the level and shows its saved time without leaving the map;
		// a second press on the same button loads it.
		b[0].button.onClick.Invoke();
		Assert.Equal("0:12.34", b[0].timeText.text);
		EngineHost.Step();
		Assert.Equal("Map", Application.loadedLevelName);
		b[0].button.onClick.Invoke();
		EngineHost.Step();
		Assert.Equal("Level 1", Application.loadedLevelName);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ANewPlayersMapOpensOnlyTheFirstLevel() {
		Register(BuildStoryMap);
		Program.Main();
		// ActivateToMap goes from boot straight to the map; with nothing saved, only the first
		// button is playable.
		LoadingScreen.instance.ActivateToMap();
		EngineHost.Step();
		LevelButton[] b = Map.buttons;
		Assert.Equal(new[] { true, false }, b.Take(2).Select(x => x.button.interactable));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ANewPlayersSequenceMapShowsLevelOneAsTheNextAndStartsIt() {
		Register(BuildSequenceMap);
		Program.Main();
		LoadingScreen.instance.ActivateToMap();
		// The map takes 1.5 seconds to open before it accepts taps.
		EngineHost.Seconds(1.5f);
		ProgressSequenceMap map = Sequences;
		// The tap starts the page turn and its two animation events are fired by hand; level 1's
		// starter is then unlocked while level 2's shows its lock.
		Tap(map.camera, map.openers[0].transform.position);
		map.scroll.NextAnimationPhase();
		map.scroll.NextAnimationPhase();
		Assert.False(map.starters[0].lockOverlay.activeSelf);
		Assert.True(map.starters[1].lockOverlay.activeSelf);

		// Tapping an unlocked starter loads its level within the tap itself.
		Tap(map.camera, map.starters[0].transform.position);
		Assert.Equal("Level 1", Application.loadedLevelName);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheSequenceMapGlidesToTheNextSequenceOpensAPageAndStartsALevel() {
		// Levels 1 and 2 are saved as passed, with 20.5 and 30 seconds, so boot opens Level 3.
		DataManager.SetHighestLevel(2);
		DataManager.SetLevelStars("Level 1", 3);
		DataManager.SetLevelTime("Level 1", 20.5f);
		DataManager.SetLevelStars("Level 2", 1);
		DataManager.SetLevelTime("Level 2", 30);
		Register(BuildSequenceMap);
		// Even with levelsHoldMapInfo set before boot, no object tagged Map Info may remain once
		// the map has opened.
		levelsHoldMapInfo = true;
		Program.Main();
		Assert.Equal("Level 3", Application.loadedLevelName);
		WalkIntoExit(Loaded);
		PlayResults(Loaded);
		Loaded.toMap.onClick.Invoke();
		EngineHost.Frames(2); // the load, then the map's first frame
		ProgressSequenceMap map = Sequences;
		// Input stays off until the 1.5-second glide ends; the bug then stands on the second
		// sequence's shadow spot, which lies at x = 0.
		Assert.False(map.input.enabled);
		EngineHost.Seconds(1.5f);
		Assert.True(map.input.enabled);
		Transform next = map.openers[1].sequence.shadowBugPosition;
		Assert.Equal(0, next.position.x, 3);
		Assert.Equal(next.position, map.bug.transform.position);
		Assert.Null(GameObject.FindGameObjectWithTag("Map Info"));

		Tap(map.camera, map.openers[0].transform.position);
		// The tap on the first opener sets the scroll animator's Animating flag.
		Assert.True(map.scroll.animator.GetBool("Animating"));
		map.scroll.NextAnimationPhase(); // the page turn's animation events: closing, then opening
		map.scroll.NextAnimationPhase();
		Assert.True(map.screen.gameObject.activeSelf);
		Assert.False(map.mapBase.gameObject.activeSelf);
		// The starters show 3, 1 and 2 shurikens for the two seeded levels and the just-passed
		// Level 3. Level 3's time is read back rather than fixed because it depends on the run.
		Assert.Equal(new[] { 3, 1, 2 }, map.starters.Select(s => Shown(s.whiteShurikens.ToArray())));
		Assert.Equal("0:20.50", map.starters[0].timeText.text);
		Assert.Equal(Helpers.TimeToString(DataManager.GetLevelTime("Level 3")), map.starters[2].timeText.text);
		// A third phase is fired before any starter is tapped.
		map.scroll.NextAnimationPhase();

		// The already passed Level 2 can still be started from its page.
		Tap(map.camera, map.starters[1].transform.position);
		Assert.Equal("Level 2", Application.loadedLevelName);
		Assert.Empty(EngineHost.Errors);
	}
}
