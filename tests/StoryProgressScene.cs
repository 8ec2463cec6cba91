/*
 * Builds a story level, the story map and the sequence map in code, wiring each component as a
 * loaded scene would hold it, and keeps the newest of each in the static Loaded, Map and Sequences
 * holders so tests can reach their parts. Register must run first: it sets the layers, routes
 * every "Level 1" to "Level 24" load to BuildLevel and the "Map" load to the given builder, and
 * creates the Fabric object. Each builder creates its root inactive, adds and wires everything
 * beneath it, then activates the root so every component wakes with its references already set.
 * WalkIntoExit and PlayResults then take a built level through its finish and results screen.
 */
using Fabric;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>What a story level holds for its end and its pause: the ninja on a floor, the camera (input, score, game
/// manager, pause activator), the exit with its results screen, the pause button with its menu, the black overlay.</summary>
class ProgressLevel {
	public Camera camera;
	public Ninja ninja;
	public ScoreManager score;
	public Exit exit;
	public ExitScreen screen;
	public TimeText timeText;
	public GameObject newBestTime;
	/// <summary>
	/// replay and toMap belong to the results screen; play, restart, menuMap, sound and music
	/// belong to the pause menu.
	/// </summary>
	public Button replay, toMap, play, restart, menuMap, sound, music;
	/// <summary>
	/// The same PauseButton instance is held by the pause activator and the in-game menu.
	/// </summary>
	public PauseButton pause;
	public PauseActivator pauseActivator;
	public InGameMenu menu;
	public PauseCountdownEvents countdown;
	public BlackOverlay overlay;
}

/// <summary>The story map: level buttons on a scroller, the unlocker, the shop section and its scroll ends.</summary>
class ProgressStoryMap {
	/// <summary>
	/// Sized for the five level buttons BuildStoryMap creates.
	/// </summary>
	public LevelButton[] buttons = new LevelButton[5];
	public RectTransform scroller;
	public LevelUnlocker unlocker;
	public GameObject levels, shop;
	public Button toShop, back;
	public MapInputBlocker blocker;
}

/// <summary>The sequence map: sequences on a sliding map base, the page of a sequence with its level starters.</summary>
class ProgressSequenceMap {
	public Camera camera;
	public MapInputManager input;
	public MapBase mapBase;
	public MapShadowBug bug;
	/// <summary>
	/// Two openers, for the two sequences BuildSequenceMap creates.
	/// </summary>
	public SequenceOpener[] openers = new SequenceOpener[2];
	public ScrollAnimations scroll;
	public SequenceScreen screen;
	/// <summary>
	/// Three starters, one per level of an opened sequence.
	/// </summary>
	public SequenceLevelStarter[] starters = new SequenceLevelStarter[3];
}

/// <summary>Builds the scenes of jobs 7 to 10 as they hold their objects: each scene is built under an inactive root,
/// wired, then woken at once, as a loaded scene is.</summary>
static class StoryProgressScene {
	/// <summary>
	/// Layer indices used for the floor and clickable objects; the masks built from them are 1
	/// &lt;&lt; Ground and 1 &lt;&lt; ButtonLayer.
	/// </summary>
	public const int Ground = 10, ButtonLayer = 11;
	/// <summary>
	/// Replaced on every level build, so it always refers to the most recently loaded level.
	/// </summary>
	public static ProgressLevel Loaded;
	public static ProgressStoryMap Map;
	public static ProgressSequenceMap Sequences;
	/// <summary>
	/// When true, each built level also creates a tagged "Map Info" object after it wakes. Register
	/// resets it to false.
	/// </summary>
	public static bool levelsHoldMapInfo;

	/// <summary>The project's layers, every story level's builder, the map's builder, and Fabric (kept across scenes, as
	/// Fabric keeps itself), as a fresh start of the game finds them.</summary>
	public static void Register(System.Action map) {
		LayerMask.SetUserLayers("Player", "Player Attacking", "Ground", "Button");
		// All 24 level names use the same builder, so any level load yields the same layout.
		for (int i = 1; i <= 24; i++) EngineHost.RegisterSceneBuilder("Level " + i, BuildLevel);
		EngineHost.RegisterSceneBuilder("Map", map);
		// Fabric is created once, here and not in the builders, and DontDestroyOnLoad keeps that
		// single instance across scene loads.
		var fabric = new GameObject("Fabric");
		Obj("SFX Group", fabric.transform).AddComponent<GroupComponent>();
		Obj("Music Group", fabric.transform).AddComponent<GroupComponent>();
		fabric.AddComponent<EventManager>();
		fabric.AddComponent<FabricDestroyer>();
		Object.DontDestroyOnLoad(fabric);
		// Resetting these flags keeps one test's progress from carrying into the next.
		PersistingManager.newHighestLevel = PersistingManager.newStarScore = PersistingManager.newLargeSpirit = false;
		levelsHoldMapInfo = false;
	}

	static void BuildLevel() {
		var root = new GameObject("Level");
		// While the root is inactive, nothing added under it wakes. This lets every field be wired
		// before activation.
		root.SetActive(false);
		Transform r = root.transform;
		var l = Loaded = new ProgressLevel();
		Obj("Sound Manager", r).AddComponent<SoundManager>();
		Obj("Song", r).AddComponent<LevelSong>().tag = "Song";
		// The floor is 40 wide and centred at x 10, so it spans x −10 to 30 with its top at y 0.
		GameObject floor = Obj("Floor", r, 10, -0.5f);
		floor.layer = Ground;
		floor.AddComponent<BoxCollider2D>().size = new Vector2(40, 1);

		// At y 0.5 with a 1-high box, the ninja's bottom rests on the floor top. The floor
		// detector, at local y −0.5, sits at his feet.
		GameObject n = Obj("Ninja", r, 0, 0.5f);
		n.tag = "Player";
		n.AddComponent<Rigidbody2D>();
		n.AddComponent<BoxCollider2D>().size = new Vector2(0.6f, 1);
		var mover = n.AddComponent<Mover>();
		mover.walkMaxSpeed = 5;
		// The mover treats only the Ground layer as floor.
		mover.floorLayerMask = 1 << Ground;
		GameObject feet = Obj("Floor Detector", n.transform, 0, -0.5f);
		var feetBox = feet.AddComponent<BoxCollider2D>();
		feetBox.isTrigger = true;
		feetBox.size = new Vector2(0.5f, 0.2f);
		mover.floorDetector = feet.AddComponent<FloorDetector>();
		l.ninja = n.AddComponent<Ninja>();
		l.ninja.animator = Obj("Animator", Obj("Model", n.transform).transform).AddComponent<Animator>();
		Obj("Spirit Glow Effect", n.transform).AddComponent<Animator>();
		l.ninja.attackSplash = Obj("Attack Splash", n.transform).AddComponent<AttackSplash>();
		// At 0.4 ahead of centre, the wall detector lies just beyond the body's 0.3 half-width.
		GameObject wall = Obj("Wall Detector", n.transform, 0.4f, 0.2f);
		var wallBox = wall.AddComponent<BoxCollider2D>();
		wallBox.isTrigger = true;
		wallBox.size = new Vector2(0.2f, 0.4f);
		l.ninja.wallDetector = wall.AddComponent<NinjaWallDetector>();

		GameObject cam = Obj("Main Camera", r);
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(4, 2, -10);
		l.camera = cam.AddComponent<Camera>();
		var input = cam.AddComponent<InputManager>();
		// Input raycasts only hit the button layer, which the pause button is put on.
		input.rayCastLayer = 1 << ButtonLayer;
		l.score = cam.AddComponent<ScoreManager>();
		l.score.requiredTime = 5;
		cam.AddComponent<Manager>();
		l.pauseActivator = cam.AddComponent<PauseActivator>();

		// The exit: a door standing above the floor, with its hole, fades, vortex and the results screen.
		GameObject e = Obj("Exit", r, 7.5f, 1.7f);
		// The 1 × 3 trigger covers x 7 to 8 and y 0.2 to 3.2. The stand spot lands at world (9,
		// 0.5), the ninja's standing height.
		e.tag = "Exit";
		var door = e.AddComponent<BoxCollider2D>();
		door.isTrigger = true;
		door.size = new Vector2(1, 3);
		// One Exit instance is shared by the score manager and the holder.
		Exit exit = l.score.exit = l.exit = e.AddComponent<Exit>();
		exit.ninjaStandSpot = Obj("Stand Spot", e.transform, 1.5f, -1.2f).transform;
		// The hole starts inactive and its motion runs on a linear 0→1 curve.
		GameObject hole = Obj("Exit Hole", e.transform, active: false);
		hole.AddComponent<SpriteRenderer>();
		exit.exitHole = hole.AddComponent<ExitHole>();
		exit.exitHole.motion.curve = AnimationCurve.Linear(0, 0, 1, 1);
		// Through Fade, the white door starts active with its fade off, and the black door starts
		// inactive with its fade on.
		exit.whiteDoorFade = Fade("White Door", e.transform, true);
		exit.blackDoorFade = Fade("Black Door", e.transform, false);
		exit.vortexScale = Obj("Vortex", e.transform).AddComponent<Scaler>();
		exit.vortexScale.enabled = false;

		GameObject s = Obj("Exit Screen", e.transform);
		ExitScreen screen = exit.exitScreen = l.screen = s.AddComponent<ExitScreen>();
		// The screen, its bars and its texts all start disabled; PlayResults calls the screen's
		// activation methods in order in place of its animation events.
		screen.enabled = false;
		screen.animator = s.AddComponent<Animator>();
		screen.canvas = s.AddComponent<Canvas>();
		screen.rayCastBlocker = Obj("Raycast Blocker", s.transform, active: false).AddComponent<Image>();
		screen.timeProgressBar = Bar("Time Bar", s.transform, ExitSymbolProgressBar.ItemType.time);
		screen.scoreProgressBar = Bar("Score Bar", s.transform, ExitSymbolProgressBar.ItemType.score);
		screen.levelStarAnimator = Obj("Level Star", s.transform).AddComponent<Animator>();
		screen.timeStarAnimator = Obj("Time Star", s.transform).AddComponent<Animator>();
		screen.scoreStarAnimator = Obj("Score Star", s.transform).AddComponent<Animator>();
		screen.targetTimeText = Obj("Target Time", s.transform).AddComponent<Text>();
		screen.targetScoreText = Obj("Target Score", s.transform).AddComponent<Text>();
		l.timeText = screen.timeText = Obj("Time", s.transform).AddComponent<TimeText>();
		l.timeText.text = l.timeText.gameObject.AddComponent<Text>();
		l.timeText.animationTime = 1;
		l.timeText.enabled = false;
		screen.scoreText = Obj("Score", s.transform).AddComponent<ScoreText>();
		screen.scoreText.text = screen.scoreText.gameObject.AddComponent<Text>();
		screen.scoreText.animationTime = 1;
		screen.scoreText.enabled = false;
		// The Replay and Map buttons start inactive and call the screen's RestartLevel and
		// GoToMap.
		l.replay = Btn("Replay", s.transform, screen.RestartLevel, false);
		screen.replayAnimator = l.replay.gameObject.AddComponent<Animator>();
		l.toMap = Btn("Map", s.transform, screen.GoToMap, false);
		screen.nextAnimator = l.toMap.gameObject.AddComponent<Animator>();
		exit.newBestTime = l.newBestTime = Obj("New Best Time", s.transform);

		// The pause button at the camera's top left corner, holding its menu.
		GameObject pb = Obj("Pause Button", cam.transform, -7.5f, 3.5f);
		pb.tag = "Pause Button";
		pb.layer = ButtonLayer;
		pb.AddComponent<BoxCollider2D>();
		// The menu starts inactive under the pause button.
		GameObject m = Obj("In Game Menu", pb.transform, active: false);
		InGameMenu menu = l.menu = m.AddComponent<InGameMenu>();
		l.pause = l.pauseActivator.pauseButton = menu.pauseButton = pb.AddComponent<PauseButton>();
		l.pause.inGameMenu = menu;
		l.pause.animator = pb.AddComponent<Animator>();
		menu.inputManager = input;
		// Each sprite field gets its own Sprite instance.
		menu.soundsOnSprite = new Sprite();
		menu.soundsMuteSprite = new Sprite();
		menu.musicOnSprite = new Sprite();
		menu.musicMuteSprite = new Sprite();
		menu.buttons = Obj("Buttons", m.transform);
		l.play = Btn("Play", menu.buttons.transform, menu.PressPlayButton);
		l.restart = Btn("Restart", menu.buttons.transform, menu.RestartLevel);
		l.menuMap = Btn("Map", menu.buttons.transform, menu.ReturnToMap);
		l.sound = Btn("Sounds", menu.buttons.transform, menu.ToggleSounds);
		menu.soundButton = l.sound.gameObject.AddComponent<Image>();
		l.music = Btn("Music", menu.buttons.transform, menu.ToggleMusic);
		menu.musicButton = l.music.gameObject.AddComponent<Image>();
		// The countdown starts inactive, with its text and a link back to the menu.
		menu.countdown = Obj("Countdown", m.transform, active: false);
		l.countdown = menu.countdown.AddComponent<PauseCountdownEvents>();
		l.countdown.text = menu.countdown.AddComponent<Text>();
		l.countdown.inGameMenu = menu;

		GameObject black = Obj("Black Overlay", r);
		l.overlay = black.AddComponent<BlackOverlay>();
		l.overlay.animator = black.AddComponent<Animator>();
		l.overlay.overlay = black.AddComponent<Image>();
		// The overlay starts as fully transparent black.
		l.overlay.overlay.color = new Color(0, 0, 0, 0);
		l.overlay.canvas = Obj("Canvas", black.transform, active: false).AddComponent<Canvas>();

		// Activating the root wakes every component in the level together.
		root.SetActive(true);
		// This object is created outside the level root, after the level has woken.
		if (levelsHoldMapInfo) new GameObject("Map Info") { tag = "Map Info" }.AddComponent<MapInfo>();
	}

	/// <summary>The player holds the right side of the screen until the ninja is in the exit.</summary>
	public static void WalkIntoExit(ProgressLevel l) {
		// The held screen point (1200, 200) serves as the right side of the screen. If the ninja
		// never finishes, the loop gives up silently after 300 steps.
		Input.SetMouse(new Vector3(1200, 200), true);
		for (int i = 0; i < 300 && !l.exit.LevelFinished; i++) EngineHost.Step();
		// The release gets its own step so the game sees it before the caller continues.
		Input.SetMouse(new Vector3(1200, 200), false);
		EngineHost.Step();
	}

	/// <summary>The results screen's animation, event by event.</summary>
	public static void PlayResults(ProgressLevel l) {
		ExitScreen s = l.screen;
		// Bars and texts start together. 1.2 s exceeds the texts' animationTime of 1, so they
		// finish before the stars, score grant, level star and buttons follow.
		s.ActivateTimeProgressBar();
		s.ActivateScoreProgressBar();
		s.ActivateTimeText();
		s.ActivateScoreText();
		EngineHost.Seconds(1.2f);
		s.ActivateTimeStar();
		s.ActivateScoreStar();
		s.ActivateGrantScore();
		s.ShootLevelStar();
		s.ActivateReplayButton();
		s.ActivateNextButton();
		// One step lets the last activations take effect.
		EngineHost.Step();
	}

	public static void BuildStoryMap() {
		var root = new GameObject("Map");
		root.SetActive(false);
		Transform r = root.transform;
		var map = Map = new ProgressStoryMap();
		Obj("Sound Manager", r).AddComponent<SoundManager>();
		map.levels = Obj("Levels", r);
		map.scroller = (RectTransform)Obj("Map Scroller", map.levels.transform, ui: true).transform;
		for (int i = 0; i < 5; i++) {
			// Buttons sit 300 apart on the scroller, at x 0, 300, …, 1200. For example, i = 2
			// gives "Level 3" at x 600.
			GameObject b = Obj("Level " + (i + 1), map.scroller, 300 * i, ui: true);
			LevelButton button = map.buttons[i] = b.AddComponent<LevelButton>();
			button.sceneName = "Level " + (i + 1);
			// One Animator fills all three animator fields.
			button.animator = button.starsAnimator = button.keyHoleAnimator = b.AddComponent<Animator>();
			button.button = b.AddComponent<Button>();
			// A click calls the button's own Activate.
			button.button.onClick.AddListener(button.Activate);
			button.stars = new Image[3];
			for (int j = 0; j < 3; j++) button.stars[j] = Obj("Star", b.transform).AddComponent<Image>();
			button.levelNameText = Obj("Name", b.transform).AddComponent<Text>();
			button.number = Obj("Number", b.transform).AddComponent<Text>();
			button.timeText = Obj("Time", b.transform).AddComponent<Text>();
			button.largeSpirit = Obj("Large Spirit", b.transform);
			// Each button gets three stars, an inactive lock, name, number and time texts, and a
			// path of two dots.
			button.lockSplitToPieces = Obj("Lock", b.transform, active: false).AddComponent<SplitToPieces>();
			button.levelPath = Obj("Path", b.transform).AddComponent<LevelPath>();
			for (int j = 0; j < 2; j++) button.levelPath.pathObjects.Add(Obj("Dot", button.levelPath.transform).transform);
		}
		map.unlocker = Obj("Unlocker", r).AddComponent<LevelUnlocker>();
		// The unlocker starts disabled, with its delays set short for tests and a linear scroll
		// curve.
		map.unlocker.enabled = false;
		map.unlocker.rayCastBlocker = Obj("Raycast Blocker", r, active: false).AddComponent<Image>();
		map.unlocker.scrollMotion.curve = AnimationCurve.Linear(0, 0, 1, 1);
		map.unlocker.cameraDelay = 0.2f;
		map.unlocker.unlockDelay = 0.5f;
		map.unlocker.dotDelay = 0.1f;
		map.unlocker.raycastBlockerLifeTime = 2;
		var init = Obj("Map Initializer", r).AddComponent<MapInitializer>();
		init.levelButtons.AddRange(map.buttons);
		init.mapScroller = map.scroller;
		init.levelUnlocker = map.unlocker;
		// The initializer gets the buttons, scroller and unlocker, plus a progression blocker on
		// its own object.
		init.progressionBlocker = init.gameObject.AddComponent<MapProgressionBlocker>();

		// The shop section, opened and closed behind a scroll end that slides over the map and back.
		map.shop = Obj("Shop", r);
		map.shop.AddComponent<Shop>();
		// The scroll end sits at x −20, with its inside marker at local +2 and its outside marker
		// at local −2.
		GameObject end = Obj("Scroll End", r, -20);
		var hider = end.AddComponent<MapPieceHider>();
		hider.inside = Obj("Inside", end.transform, 2).transform;
		hider.outside = Obj("Outside", end.transform, -2).transform;
		GameObject piece = Obj("Map Piece", r);
		piece.AddComponent<SpriteRenderer>();
		hider.mapPieces = new[] { piece.AddComponent<MapPiece>() };
		var scroll = end.AddComponent<PlatformMover>();
		scroll.enabled = false;
		scroll.moveDirection = Vector3.right;
		// The curve rises to 20 at the halfway point and returns to 0, so a run of the mover goes
		// out and back. The mover starts disabled.
		scroll.motion.curve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 20), new Keyframe(1, 0));
		end.AddComponent<MapHiderStateController>().openingTime = 0.5f;
		var opener = Obj("Section Opener", r).AddComponent<MapSectionOpener>();
		opener.shopNinja = Obj("Shop Ninja", r).transform;
		opener.mapPieceHider = hider;
		opener.scrollMovers = new[] { scroll };
		map.blocker = opener.mapInputBlocker = Obj("Input Blocker", r).AddComponent<MapInputBlocker>();
		map.blocker.mapPieceHider = hider;
		map.blocker.gameObject.AddComponent<Image>().enabled = false;
		// The shop button lives in the levels section and opens the shop while closing the levels;
		// the back button does the reverse.
		map.toShop = SectionButton("Shop Button", map.levels, map.shop, map.levels, opener);
		map.back = SectionButton("Back Button", map.shop, map.levels, map.shop, opener);
		root.SetActive(true);
	}

	/// <summary>
	/// The changer's object and the Button object made by Btn, which is a child of it, share the
	/// same name. The click calls the changer's Activate.
	/// </summary>
	static Button SectionButton(string name, GameObject holder, GameObject open, GameObject close, MapSectionOpener opener) {
		var changer = Obj(name, holder.transform).AddComponent<MapSectionChangerButton>();
		changer.openingObject = open;
		changer.closingObject = close;
		changer.mapSectionOpener = opener;
		changer.animator = changer.gameObject.AddComponent<Animator>();
		return Btn(name, changer.transform, changer.Activate);
	}

	public static void BuildSequenceMap() {
		var root = new GameObject("Map");
		root.SetActive(false);
		Transform r = root.transform;
		var map = Sequences = new ProgressSequenceMap();
		var manager = Obj("Map Manager", r).AddComponent<MapManager>();
		Obj("Sound Manager", r).AddComponent<SoundManager>();
		GameObject cam = Obj("Main Camera", r, 0, 0);
		cam.tag = "MainCamera";
		// The camera is at the origin, looking along z from −10, and input raycasts only hit the
		// button layer.
		cam.transform.position = new Vector3(0, 0, -10);
		map.camera = cam.AddComponent<Camera>();
		MapInputManager input = map.input = manager.mapInputManager = cam.AddComponent<MapInputManager>();
		input.rayCastLayers = 1 << ButtonLayer;
		input.scrollAnimator = cam.AddComponent<Animator>();
		input.scrollAnimationName = "Scroll";

		GameObject content = Obj("Map Content", r);
		map.mapBase = input.mapBase = manager.mapBase = content.AddComponent<MapBase>();
		// The map content's edges sit at ±50. Its centre is placed under the root, not the
		// content, so it stays put when the content moves.
		map.mapBase.leftEdge = Obj("Left Edge", content.transform, -50).transform;
		map.mapBase.rightEdge = Obj("Right Edge", content.transform, 50).transform;
		map.mapBase.center = Obj("Center", r).transform;
		map.mapBase.introMotion.curve = AnimationCurve.Linear(0, 0, 1, 1);
		map.bug = manager.shadowBug = Obj("Map Bug", content.transform).AddComponent<MapShadowBug>();

		map.scroll = Obj("Scroll", r).AddComponent<ScrollAnimations>();
		map.scroll.animator = input.scrollAnimator;
		map.scroll.mapContent = content;
		GameObject end = Obj("Scroll End", r, -20);
		var hider = end.AddComponent<MapPieceHider>();
		// Inside and outside are the scroll end's own transform, so it has no distance to travel.
		hider.inside = hider.outside = end.transform;
		GameObject piece = Obj("Map Piece", r);
		piece.AddComponent<SpriteRenderer>();
		hider.mapPieces = new[] { piece.AddComponent<MapPiece>() };
		map.scroll.scrollEnds = new[] { hider };

		var sequences = Obj("Sequence Manager", r).AddComponent<SequenceManager>();
		manager.sequenceManager = sequences;
		for (int i = 0; i < 2; i++) {
			// The two sequences sit at x −3 and 3 on the button layer, each with a 3D BoxCollider.
			GameObject o = Obj("Sequence " + i, content.transform, i == 0 ? -3 : 3);
			o.layer = ButtonLayer;
			o.AddComponent<BoxCollider>();
			o.AddComponent<Animator>();
			SequenceOpener opener = map.openers[i] = o.AddComponent<SequenceOpener>();
			opener.scrollAnimations = map.scroll;
			opener.sequence.levels = new Level[3];
			for (int j = 0; j < 3; j++)
				opener.sequence.levels[j] = new Level { name = "Level " + (3 * i + j + 1), levelNumber = 3 * i + j + 1, sceneName = "Level " + (3 * i + j + 1) };
			opener.sequence.shadowBugPosition = Obj("Bug Spot", o.transform, 0, -1).transform;
			sequences.sequences.Add(opener.sequence);
		}

		GameObject page = Obj("Sequence Screen", r);
		map.screen = input.sequenceScreen = map.scroll.sequenceScreen = page.AddComponent<SequenceScreen>();
		map.screen.textCanvas = Obj("Texts", page.transform).AddComponent<Canvas>();
		var exitButton = map.screen.exitButton = Obj("Exit Button", page.transform, active: false).AddComponent<SequenceScreenExitButton>();
		exitButton.mapBase = map.mapBase;
		exitButton.shadowBug = map.bug;
		exitButton.scrollAnimations = map.scroll;
		// The loading screen is a root object of its own, outside the map, and stays inactive
		// until the map is built.
		var pageLoading = new GameObject("Loading Screen");
		pageLoading.SetActive(false);
		LoadingScreen sceneLoadingScreen = pageLoading.AddComponent<LoadingScreen>();
		map.screen.levelInfos = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// The level infos sit at x −3, 0 and 3. Each starter is on the button layer with a 3D
			// collider and three white shurikens.
			GameObject info = map.screen.levelInfos[i] = Obj("Level Info " + i, page.transform, 3 * i - 3);
			GameObject st = Obj("Starter", info.transform);
			st.layer = ButtonLayer;
			st.AddComponent<BoxCollider>();
			SequenceLevelStarter starter = map.starters[i] = st.AddComponent<SequenceLevelStarter>();
			starter.loadingScreen = sceneLoadingScreen;
			starter.levelName = Obj("Name", st.transform).AddComponent<Text>();
			starter.timeText = Obj("Time", st.transform).AddComponent<Text>();
			starter.lockOverlay = Obj("Lock", st.transform);
			starter.leaderBoardActivator = Obj("Leaderboard", st.transform).AddComponent<LeaderboardActivator>();
			Transform shurikens = Obj("Shurikens", st.transform).transform;
			for (int j = 0; j < 3; j++) starter.whiteShurikens.Add(Obj("Shuriken", shurikens).transform);
		}
		root.SetActive(true);
		pageLoading.SetActive(true); // the map's own loading screen steps aside for the one kept from the start
	}

	/// <summary>
	/// With ui set, the object is made with a RectTransform. SetParent with false keeps local
	/// values, so x and y are local to the parent. The object is deactivated only after parenting.
	/// </summary>
	static GameObject Obj(string name, Transform parent, float x = 0, float y = 0, bool active = true, bool ui = false) {
		var go = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
		go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		if (!active) go.SetActive(false);
		return go;
	}

	/// <summary>
	/// The click listener is added whether or not the button starts active.
	/// </summary>
	static Button Btn(string name, Transform parent, UnityAction click, bool active = true) {
		var button = Obj(name, parent, active: active).AddComponent<Button>();
		button.onClick.AddListener(click);
		return button;
	}

	/// <summary>
	/// The fade is linear from 0 to 1 over 0.5. It is enabled only when the object starts inactive.
	/// </summary>
	static AlphaFadeIn Fade(string name, Transform parent, bool active) {
		GameObject go = Obj(name, parent, active: active);
		go.AddComponent<SpriteRenderer>();
		var fade = go.AddComponent<AlphaFadeIn>();
		fade.fadeInCurve.curve = AnimationCurve.Linear(0, 0, 0.5f, 1);
		fade.enabled = !active;
		return fade;
	}

	/// <summary>
	/// Each bar starts empty (fill 0), with a linear motion and one Animator, and stays disabled
	/// until the screen activates it.
	/// </summary>
	static ExitSymbolProgressBar Bar(string name, Transform parent, ExitSymbolProgressBar.ItemType type) {
		GameObject go = Obj(name, parent);
		var bar = go.AddComponent<ExitSymbolProgressBar>();
		bar.itemType = type;
		bar.progressBarImage = go.AddComponent<Image>();
		bar.progressBarImage.fillAmount = 0;
		bar.motion.curve = AnimationCurve.Linear(0, 0, 1, 1);
		bar.animators = new[] { go.AddComponent<Animator>() };
		bar.enabled = false;
		return bar;
	}
}
