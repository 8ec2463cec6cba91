/*
 * Builds a playable endless run whenever the host loads the given world. Load registers the
 * layers, the scene list and a builder that makes a new EndlessRun into Current and runs Build,
 * then loads the world and steps three frames. Build creates top-level objects through Root, which
 * records each one inactive. The order is fixed: BuildPrefabs must come before BuildLevel because
 * every piece's spawner points at the flyer prefab. Public fields and dictionaries hold what tests
 * assert on, and NearestEnemy, Tap and Die drive the player through the engine host.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static GameTest;

/// <summary>
/// An endless run's objects, wired as its scene holds them: Fabric and SoundManager, the ninja with
/// its parts, the main camera (InputManager, CameraFollow, InfiniteScoreManager, DeathScreen), the
/// level generator with its piece poolers (SewerLevelGenerator in "Sewer", LevelGenerator
/// elsewhere), the Pool, the chaser (ChasingWasteManager and a chasing waste in the sewer, the saw
/// elsewhere), the five power-ups with their meters, the HUD and the death screen. Every piece holds
/// a flyer Spawner at (3, 1) from its start; a test adds its own parts to each piece prefab through
/// furnish. Roots are made inactive and woken together, as a loading scene wakes them.
/// The ninja starts at (0, 0), where the first piece starts; pieces are 10 long.
/// </summary>
public class EndlessRun {
	/// <summary>
	/// Set by the builder lambda in Load each time that builder runs.
	/// </summary>
	public static EndlessRun Current;

	public Ninja ninja;
	public Camera camera;
	public InfiniteScoreManager score;
	public DeathScreen deathScreen;
	public LevelGenerator generator;
	public SawChaser chaser;
	public Transform spikes;
	public Text scoreText, moneyText, deathScoreText, resultScoreText, oldHighScoreText, costText;
	public GameObject resultScreen, newHighScore, noHighScore, shrineButton;
	public ContinueWithMoneyButton payButton;
	public AdButton adButton;
	/// <summary>
	/// Both dictionaries are keyed by the same power-up name ("Bullet Time", "Spirit Shoes" and so
	/// on) and are filled together by PowerUp&lt;T&gt;.
	/// </summary>
	public Dictionary<string, InfinitePowerUp> powerUps = new Dictionary<string, InfinitePowerUp>();
	public Dictionary<string, PowerUpMeter> meters = new Dictionary<string, PowerUpMeter>();

	/// <summary>
	/// Every Root call appends here; Build activates the list in order once all wiring is done.
	/// </summary>
	readonly List<GameObject> roots = new List<GameObject>();
	/// <summary>
	/// Set by BuildPrefabs. Piece reads flyerPrefab and the flyer's pooler reads spiritPrefab, so
	/// both must exist before BuildLevel.
	/// </summary>
	GameObject spiritPrefab, flyerPrefab;

	/// <summary>Registers the build list and loads the world's run scene.</summary>
	public static EndlessRun Load(string world, Action<EndlessRun, GameObject> furnish = null) {
		// The layers must exist before the NameToLayer("Enemy") lookups in BuildCamera and
		// BuildPrefabs, which give the flyer its layer and the camera its ray mask.
		LayerMask.SetUserLayers("Player", "Player Attacking", "Enemy");
		EngineHost.RegisterScenes("Start", "Main Menu", world);
		// The furnish callback is captured here, so every run of this builder applies it to each
		// piece prefab.
		EngineHost.RegisterSceneBuilder(world, () => { Current = new EndlessRun(); Current.Build(world, furnish); });
		Application.LoadLevel(world);
		EngineHost.Frames(3);
		return Current;
	}

	/// <summary>
	/// Creates a top-level object, inactive, at (x, y, 0) with the given tag, and records it so
	/// Build can wake it with the rest.
	/// </summary>
	GameObject Root(string name, float x = 0, float y = 0, string tag = "Untagged") {
		var go = new GameObject(name);
		go.SetActive(false);
		go.tag = tag;
		go.transform.position = new Vector3(x, y, 0);
		roots.Add(go);
		return go;
	}

	/// <summary>
	/// A height of 0 or less makes a square: Box(go, 1, false) is a solid 1 × 1 body, and Box(go,
	/// 2) is a 2 × 2 trigger.
	/// </summary>
	public static BoxCollider2D Box(GameObject go, float size, bool trigger = true, float height = 0) {
		var box = go.AddComponent<BoxCollider2D>();
		box.size = new Vector2(size, height > 0 ? height : size);
		box.isTrigger = trigger;
		return box;
	}

	/// <summary>
	/// Keys made with Keyframe(time, value) have flat tangents, so the curve eases from 'from' at
	/// time 0 to 'to' at 'time'. For example, Line(0.3f, 1, 0.5f) climbs from 0.3 to 1 over 0.5.
	/// </summary>
	public static AnimationCurve Line(float from, float to, float time) {
		return new AnimationCurve(new Keyframe(0, from), new Keyframe(time, to));
	}

	static Text TextOn(GameObject go) { return go.AddComponent<Text>(); }

	void Build(string world, Action<EndlessRun, GameObject> furnish) {
		// Fabric, sound, input and the loading screen come first, then the builders below;
		// BuildPrefabs must run before BuildLevel.
		var fabric = Root("Fabric");
		fabric.AddComponent<Fabric.EventManager>();
		fabric.AddComponent<FabricDestroyer>();
		// The "Bullet Time Sounds" group is the object named by the bullet time power-up's
		// soundEffectObjectName.
		foreach (string group in new[] { "SFX Group", "Music Group", "Bullet Time Sounds" })
			Child(fabric, group).AddComponent<Fabric.GroupComponent>();
		Root("Sound Manager").AddComponent<SoundManager>();
		Root("Event System").AddComponent<EventSystemInputManager>();
		Root("Loading Screen").AddComponent<LoadingScreen>();
		BuildNinja();
		BuildCamera();
		BuildPrefabs();
		BuildLevel(world, furnish);
		BuildChaser(world);
		BuildPowerUps();
		// Spikes sit at (-4, 0), four units behind the ninja's start, with a 1 × 1 trigger; Die
		// teleports the ninja here.
		var spikesObject = Root("Spikes", -4, 0);
		Box(spikesObject, 1);
		spikesObject.AddComponent<Spikes>();
		spikes = spikesObject.transform;
		// The Pool is the last root created, so it wakes after every other root; it sits at y =
		// -100, away from the run.
		var pool = Root("Pool", 0, -100);
		roots.Remove(pool);
		roots.Add(pool);
		pool.AddComponent<Pool>();
		// Activating in list order wakes Fabric and the managers before the ninja, camera and
		// level, and wakes the Pool last.
		foreach (GameObject root in roots) root.SetActive(true);
	}

	/// <summary>
	/// All the ninja's detectors, attack parts and death spot are children, so they move with it.
	/// </summary>
	void BuildNinja() {
		var n = Root("Ninja", 0, 0, "Player");
		// With zero gravity, the ninja moves only through its own components.
		n.AddComponent<Rigidbody2D>().gravityScale = 0;
		Box(n, 1, false);
		var model = Child(n, "Model");
		var animator = Child(model, "Animations").AddComponent<Animator>();
		Child(n, "Spirit Glow Effect").AddComponent<Animator>();
		// The floor detector's 0.2 trigger sits 0.6 below the centre, just under the bottom of the
		// ninja's 1 × 1 body at -0.5.
		var floor = Child(n, "Floor Detector", 0, -0.6f);
		Box(floor, 0.2f);
		var wall = Child(n, "Wall Detector");
		var particles = Child(n, "Particles");
		particles.AddComponent<ParticleSystem>();
		particles.AddComponent<Renderer>();
		var splash = Child(n, "Attack Splash");
		// The attack splash's 2 × 2 trigger starts disabled.
		Box(splash, 2).enabled = false;
		var path = Child(n, "Attack Path");
		Box(path, 0.2f);
		// The floor sensor sits half a unit ahead of the floor detector, at (0.5, -0.6).
		var sensor = Child(n, "Floor Sensor", 0.5f, -0.6f);
		sensor.AddComponent<FloorSensor>();
		var spot = Child(n, "Death Spot");
		// The death spot and its exit hole start inactive.
		spot.SetActive(false);
		var hole = Child(spot, "Exit Hole");
		hole.AddComponent<SpriteRenderer>();
		var exitHole = hole.AddComponent<ExitHole>();
		exitHole.motion.curve = Line(0, 1, 0.5f);
		var deathSpot = spot.AddComponent<DeathSpot>();
		deathSpot.followTarget = spot.AddComponent<FollowTarget>();
		deathSpot.exitHole = exitHole;
		deathSpot.continueMotion.curve = Line(0, 1, 1);

		var mover = n.AddComponent<Mover>();
		mover.floorDetector = floor.AddComponent<FloorDetector>();
		mover.freeMoveAcceleration = 5;
		mover.freeMoveMaxSpeed = 0.4f;
		mover.walkMaxSpeed = 4;
		ninja = n.AddComponent<Ninja>();
		ninja.animator = animator;
		ninja.attackSplash = splash.AddComponent<AttackSplash>();
		ninja.wallDetector = wall.AddComponent<NinjaWallDetector>();
		ninja.deathSpot = deathSpot;
		ninja.splitToPieces = n.AddComponent<SplitToPieces>();
		ninja.delayForKillAnimation = 0.3f;
		ninja.attackOffset = new Vector2(1, 0);
		var destroyer = path.AddComponent<AttackPathEnemyDestroyer>();
		destroyer.ninja = ninja;
		ninja.ninjaAnimations = n.AddComponent<NinjaAnimations>();
		// One animator serves as both the ninja animations and the slash animations.
		ninja.ninjaAnimations.ninjaAnimations = animator;
		ninja.ninjaAnimations.slashAnimations = animator;
		ninja.ninjaAnimations.attackPathEnemyDestroyer = destroyer;
		// Fetched from the sensor object, which got its FloorSensor above.
		ninja.ninjaAnimations.floorSensor = sensor.GetComponent<FloorSensor>();
		ninja.ninjaParticles = particles.AddComponent<NinjaParticles>();
		ninja.ninjaParticles.ninjaModel = model.transform;
	}

	/// <summary>
	/// A MoneyText on a Text, with a spirit child and a curve over 0.5, used for both the HUD and
	/// the death screen's money box.
	/// </summary>
	static MoneyText Money(GameObject parent, string name) {
		var go = Child(parent, name);
		TextOn(go);
		var money = go.AddComponent<MoneyText>();
		money.spirit = Child(go, "Spirit").transform;
		money.animationMotion.curve = Line(0, 1, 0.5f);
		return money;
	}

	/// <summary>
	/// Adds an Image and a Button with no listener; callers attach their own.
	/// </summary>
	static Button ButtonOn(GameObject go) {
		go.AddComponent<Image>();
		return go.AddComponent<Button>();
	}

	void BuildCamera() {
		var cam = Root("Main Camera", 0, 0, "MainCamera");
		// Ten units back from the z = 0 plane the run's objects lie on, so Tap's
		// WorldToScreenPoint gets points in front of the camera.
		cam.transform.position = new Vector3(0, 0, -10);
		camera = cam.AddComponent<Camera>();
		var aim = Root("Aim Swords");
		var aimSwords = aim.AddComponent<AimSwords>();
		aimSwords.animator = aim.AddComponent<Animator>();
		var input = cam.AddComponent<InputManager>();
		input.aimSwords = aimSwords;
		// A mask with only the Enemy layer's bit set; flyers are put on that layer in
		// BuildPrefabs, so taps can reach them.
		input.rayCastLayer = 1 << LayerMask.NameToLayer("Enemy");
		cam.AddComponent<CameraFollow>();
		// The hit-effect offsetter starts disabled.
		cam.AddComponent<HitEffectPositionOffsetter>().enabled = false;

		var hud = Root("HUD");
		var scoreObject = Child(hud, "Score");
		scoreText = TextOn(scoreObject);
		var infiniteScoreText = scoreObject.AddComponent<InfiniteScoreText>();
		infiniteScoreText.scoreText = scoreText;
		infiniteScoreText.animator = scoreObject.AddComponent<Animator>();
		infiniteScoreText.scoreAnimationDelay = 0.2f;
		// The score manager lives on the camera but writes to the HUD's score text and to a money
		// text built under the HUD.
		score = cam.AddComponent<InfiniteScoreManager>();
		score.scoreText = infiniteScoreText;
		score.moneyText = Money(hud, "Money");
		moneyText = score.moneyText.GetComponent<Text>();

		var canvas = Root("Death Canvas");
		deathScreen = cam.AddComponent<DeathScreen>();
		var d = deathScreen;
		d.continueHideParent = Child(canvas, "Continue");
		// The continue screen starts hidden under its parent.
		d.continueHideParent.SetActive(false);
		var continueScreen = Child(d.continueHideParent, "Continue Screen");
		continueScreen.AddComponent<RectTransform>();
		d.continueScreenAnimator = continueScreen.AddComponent<Animator>();
		d.scoretext = deathScoreText = TextOn(Child(continueScreen, "Score"));
		d.moneyBoxAnimator = Child(canvas, "Money Box").AddComponent<Animator>();
		d.moneyText = Money(d.moneyBoxAnimator.gameObject, "Money");
		// Of the six children, only "Score Canvas" starts active. The lookups below find each
		// child by these exact names, so a renamed child would make Find return null.
		foreach (string name in new[] { "Blocker", "Overlay", "Score Canvas", "Side Buttons", "Remove Ads", "More Garriza" })
			Child(canvas, name).SetActive(name == "Score Canvas");
		d.continueScreenRaycastBlocker = canvas.transform.Find("Blocker").gameObject;
		d.continueScreenOverlay = canvas.transform.Find("Overlay").gameObject;
		d.scoreCanvasObject = canvas.transform.Find("Score Canvas").gameObject;
		d.sideButtonsCanvas = canvas.transform.Find("Side Buttons").gameObject;
		d.removeAdsButton = canvas.transform.Find("Remove Ads").gameObject;
		d.moreGarrizaButton = canvas.transform.Find("More Garriza").gameObject;

		var pay = Child(continueScreen, "Continue With Money");
		payButton = pay.AddComponent<ContinueWithMoneyButton>();
		payButton.costs = new[] { 100, 250 };
		payButton.spirit = Child(pay, "Spirit").AddComponent<SpriteRenderer>();
		payButton.spiritGlow = Child(pay, "Glow").AddComponent<SpriteRenderer>();
		payButton.costText = costText = TextOn(Child(pay, "Cost"));
		payButton.button = ButtonOn(Child(pay, "Button"));
		payButton.moneyText = d.moneyText;
		payButton.rayCastBlocker = Child(pay, "Blocker");
		payButton.rayCastBlocker.SetActive(false);
		// The pay button's own method runs on click, because ButtonOn adds no listener.
		payButton.button.onClick.AddListener(payButton.PayToContinue);

		var ad = Child(continueScreen, "Continue After Ad");
		adButton = ad.AddComponent<AdButton>();
		adButton.buttonImage = ad.AddComponent<Image>();
		adButton.buttonImage.sprite = new Sprite();
		adButton.freeContinueImage = new Sprite();
		adButton.button = ButtonOn(Child(ad, "Button"));
		adButton.rayCastBlocker = Child(ad, "Blocker");
		adButton.rayCastBlocker.SetActive(false);
		adButton.hideParent = Child(ad, "Hide");
		adButton.button.onClick.AddListener(adButton.WatchAd);
		d.continueAdButton = adButton;

		// The result screen starts hidden; inside it, the new high score object starts shown and
		// the no high score object hidden.
		resultScreen = d.resultScreen = Child(canvas, "Result Screen");
		resultScreen.SetActive(false);
		newHighScore = d.newHighScoreObject = Child(resultScreen, "New High Score");
		noHighScore = d.noHighScoreObject = Child(resultScreen, "No High Score");
		noHighScore.SetActive(false);
		d.scoreScreenScoreText = resultScoreText = TextOn(Child(resultScreen, "Score"));
		d.oldHighScoreText = oldHighScoreText = TextOn(Child(resultScreen, "Old High Score"));
		var bar = Child(resultScreen, "Kills Bar");
		var killsBar = bar.AddComponent<KillsBar>();
		killsBar.killsText = TextOn(Child(bar, "Kills"));
		killsBar.bar = Child(bar, "Bar").AddComponent<Image>();
		killsBar.motion.curve = Line(0, 1, 1);
		shrineButton = Child(resultScreen, "Floating Shrine Button");
		shrineButton.SetActive(false);
		// The floating shrine button starts hidden and is reached only through the kills bar.
		killsBar.floatingShrineButton = shrineButton.AddComponent<FloatingShrineButton>();
	}

	/// <summary>
	/// Builds two prefabs: a spirit, and a flyer enemy that pools three spirits through its child
	/// pooler.
	/// </summary>
	void BuildPrefabs() {
		spiritPrefab = EngineHost.Prefab("Spirit");
		var spirit = spiritPrefab.AddComponent<Spirit>();
		spirit.model = Child(spiritPrefab, "Model");
		spirit.trailRenderer = spiritPrefab.AddComponent<TrailRenderer>();
		spirit.startSpeed = 4;
		spirit.deacceleration = 0.8f;
		spirit.chaseNinjaThreshold = 1;
		spirit.acceleration = 1.2f;
		spirit.maxSpeed = 20;
		spirit.idleThreshold = 0.5f;
		spirit.trailDelay = 0.5f;

		flyerPrefab = EngineHost.Prefab("Flyer");
		// Placed on the Enemy layer, so the camera's ray mask reaches it.
		flyerPrefab.layer = LayerMask.NameToLayer("Enemy");
		flyerPrefab.AddComponent<Rigidbody2D>().gravityScale = 0;
		Box(flyerPrefab, 1);
		// Inside the flyer's 1 × 1 body are a smaller 0.8 damage box and a 1 × 1 hit box, all of
		// them triggers.
		Box(Child(flyerPrefab, "Ninja Damage Box"), 0.8f);
		Box(Child(flyerPrefab, "Hit Box"), 1);
		var spiritPooler = Child(flyerPrefab, "Spirit Pooler").AddComponent<Pooler>();
		spiritPooler.poolPrefab = spiritPrefab.transform;
		var flyer = flyerPrefab.AddComponent<PatrollingFlyer>();
		flyer.introScale = flyerPrefab.AddComponent<IntroScale>();
		// Line(1, 1, 0.1f) is flat at 1, so the intro scale keeps the flyer at full size.
		flyer.introScale.curve.curve = Line(1, 1, 0.1f);
		flyer.animator = flyerPrefab.AddComponent<Animator>();
		flyer.spiritPooler = spiritPooler;
		flyer.spiritCount = 3;
		flyer.enemyName = "Flyer";
		flyer.hasChildPoolers = true;
	}

	/// <summary>A collectable of the power-up, as PowerUpSpawner pools it.</summary>
	public static GameObject Collectable<T>(string name) where T : PowerUpCollectable {
		var prefab = EngineHost.Prefab(name);
		var collectable = prefab.AddComponent<T>();
		collectable.model = Child(prefab, "Model");
		collectable.trailRenderer = prefab.AddComponent<TrailRenderer>();
		collectable.animator = prefab.AddComponent<Animator>();
		collectable.distanceForLaunch = 3;
		collectable.startSpeed = 2;
		collectable.acceleration = 1.2f;
		collectable.maxSpeed = 20;
		collectable.idleThreshold = 0.5f;
		return prefab;
	}

	/// <summary>
	/// The End child sits at (endX, endY): (10, 0) for horizontal pieces and (0, 10) for vertical
	/// ones. The ninja spawn sits at (0.5, 0), and the flyer Spawner at (3, 1) has activation
	/// distance 4 and spawn time 100.
	/// </summary>
	GameObject Piece(string name, int requiredLevel, float endX, float endY, Action<EndlessRun, GameObject> furnish) {
		var prefab = EngineHost.Prefab(name);
		var piece = prefab.AddComponent<LevelPiece>();
		piece.requiredLevel = requiredLevel;
		piece.hasChildPoolers = true;
		piece.end = Child(prefab, "End", endX, endY).transform;
		piece.ninjaSpawnPoint = Child(prefab, "Ninja Spawn", 0.5f, 0).transform;
		var spawner = Child(prefab, "Spawner", 3, 1).AddComponent<Spawner>();
		spawner.poolPrefab = flyerPrefab.transform;
		spawner.activationDistance = 4;
		spawner.ninjaTooCloseDistance = 0.5f;
		spawner.spawnTime = 100;
		// Runs last, on the finished prefab, once for each piece.
		if (furnish != null) furnish(this, prefab);
		return prefab;
	}

	LevelPiecePooler Pooler(GameObject generatorObject, GameObject prefab) {
		// Named after the prefab, for example "Path Pooler", and placed under the generator
		// object.
		var pooler = Child(generatorObject, prefab.name + " Pooler").AddComponent<LevelPiecePooler>();
		pooler.poolPrefab = prefab.transform;
		return pooler;
	}

	/// <summary>
	/// Outside the sewer, the generator gets Path (required level 1) and Cliff (level 3). The sewer
	/// gets start, end, pipe and tunnel poolers, with the deep ones at level 3 and the two start
	/// pieces carrying the chasing waste.
	/// </summary>
	void BuildLevel(string world, Action<EndlessRun, GameObject> furnish) {
		var g = Root("Level Generator", 0, 0, "Level Generator");
		if (world != "Sewer") {
			generator = g.AddComponent<LevelGenerator>();
			generator.levelPiecePoolers.Add(Pooler(g, Piece("Path", 1, 10, 0, furnish)));
			generator.levelPiecePoolers.Add(Pooler(g, Piece("Cliff", 3, 10, 0, furnish)));
		} else {
			var sewer = g.AddComponent<SewerLevelGenerator>();
			// The sewer generator is stored in the LevelGenerator field, so generator.worldName
			// below covers both branches.
			generator = sewer;
			sewer.batchLength = 4;
			sewer.verticalStartPiecePooler = Pooler(g, WastePiece(Piece("Vertical Start", 1, 0, 10, furnish)));
			sewer.verticalEndPiecePooler = Pooler(g, Piece("Vertical End", 1, 0, 10, furnish));
			sewer.horizontalStartPiecePooler = Pooler(g, WastePiece(Piece("Horizontal Start", 1, 10, 0, furnish)));
			sewer.horizontalEndPiecePooler = Pooler(g, Piece("Horizontal End", 1, 10, 0, furnish));
			sewer.verticalPiecePoolers.Add(Pooler(g, Piece("Pipe", 1, 0, 10, furnish)));
			sewer.verticalPiecePoolers.Add(Pooler(g, Piece("Deep Pipe", 3, 0, 10, furnish)));
			sewer.horizontalPiecePoolers.Add(Pooler(g, Piece("Tunnel", 1, 10, 0, furnish)));
			sewer.horizontalPiecePoolers.Add(Pooler(g, Piece("Deep Tunnel", 3, 10, 0, furnish)));
		}
		generator.worldName = world;
	}

	/// <summary>The sewer's start pieces pool a chasing waste 5 below and start it when the ninja
	/// enters their trigger at (0, 2).</summary>
	GameObject WastePiece(GameObject piece) {
		// A separate waste prefab is made for each start piece this is called on.
		var waste = EngineHost.Prefab("Waste");
		waste.AddComponent<ChasingWastePoolable>();
		var chasing = waste.AddComponent<ChasingWaste>();
		// Points up; the same direction is used for both the vertical and the horizontal start.
		chasing.direction = SawDirectionTrigger.Direction.up;
		chasing.wasteTop = Child(waste, "Top", 0, 1).transform;
		chasing.wasteBottom = Child(waste, "Bottom", 0, -1).transform;
		chasing.scalingWaste = Child(waste, "Body").transform;
		chasing.soundPosition = Child(waste, "Sound").transform;
		chasing.chaseStartSpeed = 2;
		chasing.warpDistance = 50;
		chasing.centerSpeed = 1;
		chasing.rotationSpeed = 1;
		chasing.chaseStartMotion.curve = Line(0, 1, 1);
		chasing.chaseStopMotion.curve = Line(1, 0, 1);
		chasing.continueSlowDownMotion.curve = Line(0, 1, 1);
		var trigger = Child(piece, "Waste Trigger", 0, 2);
		// The trigger's box starts disabled; ChasingWasteTrigger is added to the same object and
		// handed to the pooler.
		Box(trigger, 1).enabled = false;
		var wastePooler = Child(piece, "Waste Pooler", 0, -5).AddComponent<ChasingWastePooler>();
		wastePooler.poolPrefab = waste.transform;
		wastePooler.wasteTrigger = trigger.AddComponent<ChasingWasteTrigger>();
		return piece;
	}

	/// <summary>
	/// Builds a background randomizer with one background and the "&lt;world&gt; Music" track, and
	/// the chaser at (0, -6).
	/// </summary>
	void BuildChaser(string world) {
		var background = Root("Background", 0, 0, "Background Randomizer");
		var randomizer = background.AddComponent<BackgroundRandomizer>();
		randomizer.backgrounds = new[] { Child(background, "Sky") };
		randomizer.musics = new[] { world + " Music" };
		var saw = Root("Saw", 0, -6, "Saw Chaser");
		// ChasingWasteManager must convert to SawChaser for this expression to compile, so the
		// settings below apply to either chaser.
		chaser = world == "Sewer" ? saw.AddComponent<ChasingWasteManager>() : saw.AddComponent<SawChaser>();
		chaser.chaseStartSpeed = 2;
		chaser.warpDistance = 20;
		chaser.centerSpeed = 1;
		chaser.rotationSpeed = 1;
		chaser.continueSlowDownMotion.curve = Line(0, 1, 1);
	}

	/// <summary>
	/// The parameter meters shadows the field of the same name: this.meters is the dictionary, and
	/// meters is the row object.
	/// </summary>
	T PowerUp<T>(string name, GameObject meters) where T : InfinitePowerUp {
		var go = Root(name);
		go.AddComponent<FollowTarget>();
		T powerUp = go.AddComponent<T>();
		// Each power-up gets a lifeTime of 3.
		powerUp.lifeTime = 3;
		powerUps[name] = powerUp;
		var meterObject = Child(meters, name + " Meter");
		meterObject.AddComponent<RectTransform>();
		var meter = meterObject.AddComponent<PowerUpMeter>();
		meter.meterImage = meterObject.AddComponent<Image>();
		meter.animator = meterObject.AddComponent<Animator>();
		meter.powerUp = powerUp;
		this.meters[name] = meter;
		return powerUp;
	}

	void BuildPowerUps() {
		var meterRow = Root("Power Up Meters");
		var bulletTime = PowerUp<BulletTime>("Bullet Time", meterRow);
		bulletTime.distanceForActivation = 5;
		bulletTime.overlayAlphaMultiplier = 0.8f;
		bulletTime.comboPenaltyTime = 0.5f;
		bulletTime.soundEffectObjectName = "Bullet Time Sounds";
		bulletTime.timeMotion.curve = Line(0.3f, 1, 0.5f);
		bulletTime.overlays = new[] { Child(bulletTime.gameObject, "Overlay").AddComponent<Renderer>() };
		var wings = PowerUp<Levitation>("Guardian Wings", meterRow);
		wings.wingsAnimator = wings.gameObject.AddComponent<Animator>();
		wings.activationTime = 0.1f;
		wings.attackActivationTime = 0.1f;
		wings.lerpSpeed = 5;
		wings.targetSpeed = -1;
		wings.requiredAirTime = 0.1f;
		var shoes = PowerUp<RunningShoes>("Spirit Shoes", meterRow);
		shoes.speedMultiplier = 2;
		shoes.particles = new[] { Child(shoes.gameObject, "Trail").AddComponent<ParticleSystem>() };
		shoes.firstBurstParticles = Child(shoes.gameObject, "First Burst").AddComponent<ParticleSystem>();
		shoes.secondBurstParticles = Child(shoes.gameObject, "Second Burst").AddComponent<ParticleSystem>();
		// PowerUp returns the ScoreDoubler itself, and the dictionary lookup reaches the same
		// object to add an animator to it.
		PowerUp<ScoreDoubler>("Score Doubler", meterRow).animator = powerUps["Score Doubler"].gameObject.AddComponent<Animator>();
		var magnet = PowerUp<SpiritMagnet>("Spirit Magnet", meterRow);
		magnet.animator = magnet.gameObject.AddComponent<Animator>();
		magnet.magnetPower = 3;
		var manager = meterRow.AddComponent<PowerUpMeterManager>();
		// The manager takes every meter from the dictionary, after all five have been made.
		manager.meters.AddRange(meters.Values);
		manager.step = 100;
		manager.moveSpeed = 5;
	}

	// --- what the player and the engine do ---

	/// <summary>The enemy nearest the ninja among the active ones.</summary>
	public Enemy NearestEnemy() {
		// FindObjectsOfType finds only active objects. With none, FirstOrDefault returns null,
		// which Tap cannot take.
		return UnityEngine.Object.FindObjectsOfType<Enemy>().OrderBy(e => Vector3.Distance(e.transform.position, ninja.transform.position)).FirstOrDefault();
	}

	/// <summary>A tap on the enemy, then the dash, the hit and the spirits' flight.</summary>
	public void Tap(Enemy enemy, float secondsAfter = 2) {
		// Presses on the enemy's screen point for one step, then releases at the current mouse
		// position. It then lets secondsAfter pass (2 by default) for the dash, the hit and the
		// spirits.
		Input.SetMouse(camera.WorldToScreenPoint(enemy.transform.position), true);
		EngineHost.Step();
		Input.SetMouse(Input.mousePosition, false);
		EngineHost.Seconds(secondsAfter);
	}

	/// <summary>The ninja steps onto the spikes.</summary>
	public void Die() {
		// Puts the ninja's 1 × 1 body on the spikes' 1 × 1 trigger at (-4, 0), then steps two
		// frames before the caller checks the result.
		ninja.transform.position = spikes.position;
		EngineHost.Frames(2);
	}
}
