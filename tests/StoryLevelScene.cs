/*
 * Builds a story level for tests and drives it the way a player would. Load registers the user
 * layers, the scene list and a builder for "Level 1", loads that level and runs ten frames; the
 * builder lays down the base scene, then the test's extras, then the Pool, and wakes every root
 * together. Root is how objects join the scene: it creates them inactive and records them, so the
 * components they get stay dormant until WakeAll. The input helpers set the mouse through
 * Input.SetMouse and advance time through EngineHost, and Run also stands in for the black
 * overlay's fade animation.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static GameTest;

/// <summary>
/// The objects of a story level, wired as the scene holds them: the main camera (InputManager,
/// CameraFollow, ScoreManager, Manager), the ninja with its parts, a floor, a Pool with a Spawner of
/// slimes that drop spirits, a checkpoint, the black overlay, the exit. A test adds its own
/// mechanisms through the Add methods in its extras; the scene is built whenever "Level 1" loads.
/// Objects are made inactive and switched on together, as a loading scene wakes them.
/// Layout along x: spawner -5, ninja 0, checkpoint 3; the floor's top is y 0. The stand-in has no
/// layer collision matrix, so triggers and walls stand clear of the ninja's floor detector (y -0.1
/// to 0.1), which would otherwise take them for floor.
/// </summary>
public class StoryPlayLevel {
	/// <summary>
	/// Set by the scene builder each time "Level 1" loads, so a reload replaces it with the newly
	/// built level; Load returns whatever it holds after its ten frames.
	/// </summary>
	public static StoryPlayLevel Current;

	public Camera camera;
	public InputManager input;
	public CameraFollow follow;
	public ScoreManager score;
	public Manager manager;
	public BlackOverlay overlay;
	public Ninja ninja;
	public NinjaKarmaText karmaText;
	public Spawner spawner;
	public Pool pool;
	public Checkpoint checkpoint;
	public CollectableSpirit collectable;
	public BodyPart ninjaHead;

	/// <summary>
	/// Every object made by Root, in creation order; WakeAll activates exactly these. The death
	/// spot and the aim swords are taken out again, so WakeAll leaves them inactive.
	/// </summary>
	readonly List<GameObject> roots = new List<GameObject>();
	/// <summary>
	/// Looked up on each read, so it only means something once Load has registered the user layer
	/// names.
	/// </summary>
	public static int FloorLayer => LayerMask.NameToLayer("Floor");
	public static int EnemyLayer => LayerMask.NameToLayer("Enemy");

	/// <summary>Registers the build list and the level, and loads it; extras add a test's own parts.</summary>
	public static StoryPlayLevel Load(Action<StoryPlayLevel> extras = null, bool withCheckpoint = true) {
		// Registered before anything is built, because the builder and the Add methods look these
		// names up by string (AddKey uses "Key" and "Key Hit Gate").
		LayerMask.SetUserLayers("Player", "Player Attacking", "Enemy", "Floor", "Hit Player Always", "Key", "Key Hit Gate");
		EngineHost.RegisterScenes("Start", "Level 1", "Level 2");
		// The closure captures extras and withCheckpoint, so every reload rebuilds the same level.
		// Extras run after BuildBase, so they can use camera, ninja, spawner and the other fields
		// already set.
		EngineHost.RegisterSceneBuilder("Level 1", () => {
			var level = new StoryPlayLevel();
			level.BuildBase(withCheckpoint);
			if (extras != null) extras(level);
			level.BuildPool();
			level.WakeAll();
			Current = level;
		});
		Application.LoadLevel("Level 1");
		EngineHost.Frames(10);
		return Current;
	}

	public GameObject Root(string name, float x, float y) {
		var go = new GameObject(name);
		go.SetActive(false);
		go.transform.position = new Vector3(x, y, 0);
		roots.Add(go);
		return go;
	}

	/// <summary>
	/// For a circle, w is the diameter and h is ignored: Box&lt;CircleCollider2D&gt;(go, 0.6f,
	/// 0.6f, true) gives radius 0.3. Any other collider type only gets isTrigger.
	/// </summary>
	public static T Box<T>(GameObject go, float w, float h, bool trigger) where T : Collider2D {
		T c = go.AddComponent<T>();
		if (c is BoxCollider2D box) box.size = new Vector2(w, h);
		if (c is CircleCollider2D circle) circle.radius = w * 0.5f;
		c.isTrigger = trigger;
		return c;
	}

	/// <summary>
	/// Both tangents equal the slope of the line between the two keys, so the curve is a straight
	/// line from 0 to 1. For seconds 0.5 the tangents are 2, and the value at 0.25 is 0.5.
	/// </summary>
	public static CurveTicker Curve(float seconds, float scale) {
		return new CurveTicker { curve = new AnimationCurve(new Keyframe(0, 0, 1f / seconds, 1f / seconds), new Keyframe(seconds, 1, 1f / seconds, 1f / seconds)), moveScale = scale };
	}

	void WakeAll() {
		foreach (GameObject go in roots) go.SetActive(true);
	}

	/// <summary>
	/// The order matters for later steps: BuildNinja fills ninja before any extras use it, and
	/// BuildCamera fills camera, which ScreenPoint needs.
	/// </summary>
	void BuildBase(bool withCheckpoint) {
		var sound = Root("Sound Manager", 0, 0);
		sound.AddComponent<SoundManager>();

		// Centred at (40, -2) with a 200 by 4 box, the floor spans x -60 to 140 and y -4 to 0.
		var floor = Root("Floor", 40, -2);
		floor.layer = FloorLayer;
		Box<BoxCollider2D>(floor, 200, 4, false);

		BuildNinja();
		BuildCamera();

		var overlayObject = Root("Black Overlay", 0, 0);
		overlay = overlayObject.AddComponent<BlackOverlay>();
		overlay.animator = overlayObject.AddComponent<Animator>();
		overlay.overlay = Child(overlayObject, "Overlay").AddComponent<Image>();
		overlay.overlay.color = new Color(0, 0, 0, 0);
		overlay.canvas = Child(overlayObject, "Canvas").AddComponent<Canvas>();

		var exitObject = Root("Exit", 90, 0.5f);
		exitObject.tag = "Exit";
		Exit exit = exitObject.AddComponent<Exit>();
		Box<BoxCollider2D>(exitObject, 1, 3, true);
		var hole = Child(exitObject, "Exit Hole");
		hole.SetActive(false);
		exit.exitHole = hole.AddComponent<ExitHole>();

		if (withCheckpoint) {
			// At y 2.3 with height 4, the trigger spans y 0.3 to 4.3, which clears the floor
			// detector's band that ends at 0.1.
			var checkpointObject = Root("Checkpoint", 3, 2.3f);
			checkpoint = checkpointObject.AddComponent<Checkpoint>();
			Box<BoxCollider2D>(checkpointObject, 1, 4, true);
		}

		var spiritObject = Root("Collectable Spirit", 1.5f, 1f);
		collectable = spiritObject.AddComponent<CollectableSpirit>();
		// CollectableSpirit goes through SpiritParts as a Spirit, so the collectable and the
		// pooled spirits share one tuning.
		SpiritParts(collectable, spiritObject);
		collectable.animator = spiritObject.AddComponent<Animator>();
		collectable.distanceForLaunch = 1.5f;
		collectable.startSpeed = 4;

		// The spirit and slime prefabs are not roots, so WakeAll never activates them; they are
		// templates referenced through poolPrefab.
		var spirit = EngineHost.Prefab("Spirit");
		SpiritParts(spirit.AddComponent<Spirit>(), spirit);

		var slime = EngineHost.Prefab("Slime");
		slime.layer = EnemyLayer;
		slime.AddComponent<Rigidbody2D>();
		Box<BoxCollider2D>(slime, 1, 1, false);
		Mover slimeMover = slime.AddComponent<Mover>();
		// A bit mask with only the floor layer set. If Floor were layer 8, the mask would be 256.
		slimeMover.floorLayerMask = 1 << FloorLayer;
		slimeMover.floorDetector = Box<BoxCollider2D>(Child(slime, "Floor Detector", 0, -0.5f), 0.4f, 0.2f, true).gameObject.AddComponent<FloorDetector>();
		var enemy = slime.AddComponent<PatrollingDumbEnemy>();
		enemy.enemyName = "Slime";
		// One point of hit points; spiritCount 3 is the number of spirits the slime is given to
		// drop.
		enemy.hp = 1;
		enemy.spiritCount = 3;
		enemy.animator = slime.AddComponent<Animator>();
		enemy.bmAnimator = slime.AddComponent<BMAnimator>();
		enemy.bmAnimator.animator = enemy.animator;
		Box<BoxCollider2D>(Child(slime, "Ninja Damage Box"), 0.8f, 0.8f, true).gameObject.AddComponent<NinjaDamageBox>();
		Box<BoxCollider2D>(Child(slime, "Hit Box"), 1, 1, true);
		enemy.spiritPooler = Child(slime, "Spirit Pooler").AddComponent<Pooler>();
		enemy.spiritPooler.poolPrefab = spirit.transform;
		var model = Child(slime, "Model");
		enemy.splitToPieces = model.AddComponent<SplitToPieces>();
		enemy.splitToPieces.bodyParts.Add(Part(model, "Slime Top", 0, 0.25f));
		enemy.splitToPieces.bodyParts.Add(Part(model, "Slime Bottom", 0, -0.25f));

		// The spawner receives the slime prefab as its poolPrefab, with spawnTime 3.
		var spawnerObject = Root("Slime Spawner", -5, 0.5f);
		spawner = spawnerObject.AddComponent<Spawner>();
		spawner.poolPrefab = slime.transform;
		spawner.spawnTime = 3;

	}

	/// <summary>
	/// Built after the extras, so the Pool is the last root created and the last one WakeAll
	/// activates.
	/// </summary>
	void BuildPool() {
		var poolObject = Root("Pool", 0, -30);
		pool = poolObject.AddComponent<Pool>();
	}

	static void SpiritParts(Spirit spirit, GameObject go) {
		spirit.model = Child(go, "Model");
		spirit.trailRenderer = go.AddComponent<TrailRenderer>();
		spirit.karmaWorth = 14;
		spirit.startSpeed = 8;
		spirit.deacceleration = 0.9f;
		spirit.chaseNinjaThreshold = 3;
		spirit.acceleration = 1.1f;
		spirit.maxSpeed = 20;
		spirit.idleThreshold = 0.5f;
		spirit.trailDelay = 0.3f;
		spirit.trailDiminishFactor = 1;
	}

	/// <summary>A piece that stays on its parent until a split throws it off.</summary>
	public static BodyPart Part(GameObject parent, string name, float x, float y) {
		// Child sets only the local position, so identity rotation and unit scale are recorded as
		// the start pose. The kinematic body, the disabled collider and the disabled BodyPart keep
		// the piece inert on its parent.
		var go = Child(parent, name, x, y);
		go.AddComponent<SpriteRenderer>();
		var body = go.AddComponent<Rigidbody2D>();
		body.isKinematic = true;
		Box<BoxCollider2D>(go, 0.4f, 0.4f, false).enabled = false;
		var part = go.AddComponent<BodyPart>();
		part.parent = parent.transform;
		part.startLocalPosition = go.transform.localPosition;
		part.startLocalScale = Vector3.one;
		part.startLocalRotation = Quaternion.identity;
		part.enabled = false;
		return part;
	}

	/// <summary>
	/// The root at y 0.5 with a 0.6 by 1 box puts the ninja's bottom at y 0, on the floor's top.
	/// </summary>
	void BuildNinja() {
		var go = Root("Ninja", 0, 0.5f);
		go.tag = "Player";
		go.layer = LayerMask.NameToLayer("Player");
		go.AddComponent<Rigidbody2D>();
		Box<BoxCollider2D>(go, 0.6f, 1, false);
		Mover mover = go.AddComponent<Mover>();
		mover.walkMaxSpeed = 5;
		mover.freeMoveAcceleration = 20;
		mover.freeMoveMaxSpeed = 0.4f;
		mover.floorLayerMask = 1 << FloorLayer;
		// World centre y = 0.5 - 0.5 = 0; a height of 0.2 gives the -0.1 to 0.1 band that the
		// other parts are laid out to avoid.
		mover.floorDetector = Box<BoxCollider2D>(Child(go, "Floor Detector", 0, -0.5f), 0.4f, 0.2f, true).gameObject.AddComponent<FloorDetector>();
		ninja = go.AddComponent<Ninja>();
		// Called early: it needs only the Ninja component, and it adds the text child one unit
		// above the ninja.
		karmaText = GameTest.KarmaTextOver(ninja);
		ninja.delayForKillAnimation = 0.3f;
		ninja.postAttackJumpForce = 250;
		ninja.attackOffset = new Vector2(0.5f, 0);
		ninja.attackPositionRaycastLayers = 1 << FloorLayer;
		var modelRoot = Child(go, "Model Root");
		var model = Child(modelRoot, "Model");
		ninja.animator = model.AddComponent<Animator>();
		ninja.splitToPieces = model.AddComponent<SplitToPieces>();
		ninjaHead = Part(model, "Head", 0, 0.3f);
		ninja.splitToPieces.bodyParts.Add(ninjaHead);
		ninja.splitToPieces.bodyParts.Add(Part(model, "Legs", 0, -0.3f));
		Child(go, "Spirit Glow Effect").AddComponent<Animator>();
		ninja.keyPosition = Child(go, "Key Position", -0.4f, 0.2f).transform;
		// At world y 0.7 with height 0.4, the detector spans y 0.5 to 0.9 and x 0.3 to 0.5, just
		// past the ninja's right edge at 0.3.
		ninja.wallDetector = Box<BoxCollider2D>(Child(go, "Wall Detector", 0.4f, 0.2f), 0.2f, 0.4f, true).gameObject.AddComponent<NinjaWallDetector>();

		var animations = go.AddComponent<NinjaAnimations>();
		ninja.ninjaAnimations = animations;
		animations.ninjaAnimations = ninja.animator;
		animations.slashAnimations = Child(go, "Slash").AddComponent<Animator>();
		// At world (0.5, -0.1), the sensor spans x 0.4 to 0.6 and y -0.2 to 0, so it sits ahead of
		// the ninja and reaches into the floor's top.
		animations.floorSensor = Box<BoxCollider2D>(Child(go, "Floor Sensor", 0.5f, -0.6f), 0.2f, 0.2f, true).gameObject.AddComponent<FloorSensor>();
		var path = Child(go, "Attack Path");
		Box<BoxCollider2D>(path, 0.6f, 1, true);
		animations.attackPathEnemyDestroyer = path.AddComponent<AttackPathEnemyDestroyer>();
		animations.attackPathEnemyDestroyer.ninja = ninja;
		var particles = Child(go, "Particles");
		particles.AddComponent<ParticleSystem>();
		particles.AddComponent<Renderer>();
		ninja.ninjaParticles = particles.AddComponent<NinjaParticles>();
		ninja.ninjaParticles.ninjaModel = model.transform;

		var splash = Root("Attack Splash", 0, 0);
		ninja.attackSplash = splash.AddComponent<AttackSplash>();
		Box<BoxCollider2D>(splash, 1.5f, 1.5f, true).enabled = false;

		var spot = Root("Death Spot", 0, 0);
		ninja.deathSpot = spot.AddComponent<DeathSpot>();
		ninja.deathSpot.followTarget = spot.AddComponent<FollowTarget>();
		ninja.deathSpot.exitHole = Child(spot, "Exit Hole").AddComponent<ExitHole>();
		ninja.deathSpot.exitHole.motion = Curve(0.5f, 1);
		// Removed from roots, so the death spot stays inactive after WakeAll.
		roots.Remove(spot);
	}

	void BuildCamera() {
		var go = Root("Main Camera", 0, 0);
		go.tag = "MainCamera";
		// At z -10, the camera's default forward direction (+z) faces the objects at z 0.
		go.transform.position = new Vector3(0, 0, -10);
		camera = go.AddComponent<Camera>();
		input = go.AddComponent<InputManager>();
		// Only the enemy layer is in this mask.
		input.rayCastLayer = 1 << EnemyLayer;
		var swords = Root("Aim Swords", 0, 0);
		input.aimSwords = swords.AddComponent<AimSwords>();
		input.aimSwords.animator = swords.AddComponent<Animator>();
		// Like the death spot, the aim swords stay inactive after WakeAll.
		roots.Remove(swords);
		follow = go.AddComponent<CameraFollow>();
		follow.yOffset = 0;
		score = go.AddComponent<ScoreManager>();
		manager = go.AddComponent<Manager>();
		go.AddComponent<HitEffectPositionOffsetter>().enabled = false;
	}

	// --- a test's own parts ---

	public Spikes AddSpikes(float x) {
		// At y 0.5 with a 1 by 1 trigger, the spikes span y 0 to 1.
		var go = Root("Spikes", x, 0.5f);
		Box<BoxCollider2D>(go, 1, 1, true);
		return go.AddComponent<Spikes>();
	}

	/// <summary>A wall that opens upwards by 3 along a one-second curve; the mover sleeps until called.</summary>
	public PlatformMover AddDoor(float x) {
		// Spans y 0.3 to 4.3. Being on the floor layer, the door falls inside the floor masks used
		// by the movers. Curve(1, 3) scales the one-second line by 3.
		var go = Root("Door", x, 2.3f);
		go.layer = FloorLayer;
		Box<BoxCollider2D>(go, 1, 4, false);
		var door = go.AddComponent<PlatformMover>();
		door.motion = Curve(1, 3);
		door.enabled = false;
		return door;
	}

	/// <summary>A lever whose first pull sends first, its second pull second.</summary>
	public Lever AddLever(float x, Signal[] first, Signal[] second) {
		// The lever's 2 by 1 trigger sits on the stand at y 0.8, so it spans y 0.3 to 1.3.
		var stand = Root("Lever Stand", x, 0.8f);
		stand.AddComponent<Animator>();
		var go = Child(stand, "Lever");
		Box<BoxCollider2D>(go, 2, 1, true);
		var lever = go.AddComponent<Lever>();
		lever.firstActivation = first;
		lever.secondActivation = second;
		return lever;
	}

	public static Signal Signal(Component target, string method) {
		// The signal targets the component's GameObject, not the component, so method is looked up
		// by name on that object.
		return new Signal { target = target.gameObject, method = method };
	}

	/// <summary>The key hanging from its physical key, which rests on the floor.</summary>
	public Key AddKey(float x) {
		var physical = Root("Physical Key", x, 0.5f);
		// Zero gravity keeps the key where it is placed; nothing else holds it up.
		physical.AddComponent<Rigidbody2D>().gravityScale = 0;
		physical.layer = LayerMask.NameToLayer("Key Hit Gate");
		Box<BoxCollider2D>(Child(physical, "Key Body"), 0.5f, 0.3f, false);
		// The hanging key sits at world y 0.8 and gets a circle of radius 0.3 from Box.
		var go = Child(physical, "Key", 0, 0.3f);
		go.AddComponent<Rigidbody2D>().gravityScale = 0;
		Box<CircleCollider2D>(go, 0.6f, 0.6f, true);
		var key = go.AddComponent<Key>();
		key.physicalKey = physical.transform;
		key.hingeJoint2D = go.AddComponent<HingeJoint2D>();
		key.keySprite = Child(go, "Key Sprite").AddComponent<SpriteRenderer>();
		key.keyParticles = Child(go, "Key Particles").AddComponent<ParticleSystem>();
		key.hitGateLayer = "Key Hit Gate";
		key.physicalLayer = "Key";
		key.followSpeed = 10;
		key.gateApproachSpeed = 10;
		key.keyRotationSpeed = 10;
		key.gateOpenDistance = 0.1f;
		key.gateApproachXOffset = 0.5f;
		key.penetrationDepth = 0.3f;
		key.penetrationSpeed = 10;
		return key;
	}

	/// <summary>A gate whose two halves slide open when a key has gone into its lock; its trigger
	/// reaches a half unit out from the solid middle.</summary>
	public KeyGate AddGate(float x) {
		var go = Root("Key Gate", x, 2.5f);
		Box<BoxCollider2D>(go, 2, 4, true);
		var gate = go.AddComponent<KeyGate>();
		gate.lockPiece1 = Child(go, "Lock Piece 1", -0.2f, 0).AddComponent<SpriteRenderer>();
		gate.lockPiece2 = Child(go, "Lock Piece 2", 0.2f, 0).AddComponent<SpriteRenderer>();
		gate.lockPosition = Child(go, "Lock", 0, -1).transform;
		gate.centerCollider = Box<BoxCollider2D>(Child(go, "Center"), 0.5f, 4, false);
		var lockModel = Child(go, "Lock Model", 0, -1);
		gate.splitToPieces = lockModel.AddComponent<SplitToPieces>();
		gate.splitToPieces.bodyParts.Add(Part(lockModel, "Lock Shackle", 0, 0.2f));
		// Each half is 2 high at local y ±1, so the top covers y 2.5 to 4.5 and the bottom 0.5 to
		// 2.5: one wall from 0.5 to 4.5 on the floor layer. Curve(1, 2) moves each half by 2 along
		// its direction.
		gate.platformMoverTop = GateHalf(go, "Top", 1, Vector3.up);
		gate.platformMoverBottom = GateHalf(go, "Bottom", -1, Vector3.down);
		return gate;
	}

	static PlatformMover GateHalf(GameObject gate, string name, float y, Vector3 direction) {
		var half = Child(gate, name, 0, y);
		half.layer = FloorLayer;
		Box<BoxCollider2D>(half, 0.5f, 2, false);
		var mover = half.AddComponent<PlatformMover>();
		mover.motion = Curve(1, 2);
		mover.moveDirection = direction;
		mover.enabled = false;
		return mover;
	}

	/// <summary>A laser beam that kills like spikes while it is on.</summary>
	public Laser AddLaser(float x) {
		// The 3 high trigger at y 2 spans y 0.5 to 3.5. The Spikes component on the same object
		// supplies the kill.
		var go = Root("Laser", x, 2);
		go.AddComponent<Animator>();
		Box<BoxCollider2D>(go, 0.3f, 3, true);
		go.AddComponent<Spikes>();
		return go.AddComponent<Laser>();
	}

	/// <summary>A turret whose shooting animation fires pooled projectiles to its left.</summary>
	public ShootFromAnimation AddTurret(float x) {
		// The projectile gets a circle of radius 0.15 (0.3 × 0.5).
		var projectile = EngineHost.Prefab("Projectile");
		projectile.AddComponent<Rigidbody2D>().gravityScale = 0;
		Box<CircleCollider2D>(projectile, 0.3f, 0.3f, true);
		var shot = projectile.AddComponent<BasicProjectile>();
		shot.particles = Child(projectile, "Trail").AddComponent<ParticleSystem>();
		Child(projectile, "Model");

		var go = Root("Turret", x, 0.5f);
		var turret = go.AddComponent<ShootFromAnimation>();
		turret.shootForce = 500;
		turret.shootPosition = Child(go, "Muzzle", -0.6f, 0).transform;
		// Points the muzzle's right axis along −x, the turret's left side.
		turret.shootPosition.right = Vector3.left;
		turret.pooler = Child(go, "Projectile Pooler").AddComponent<Pooler>();
		turret.pooler.poolPrefab = projectile.transform;
		return turret;
	}

	// --- what a player does ---

	public Vector3 ScreenPoint(Vector3 world) {
		return camera.WorldToScreenPoint(world);
	}

	/// <summary>Holds the finger at a world point for the given seconds, then lifts it.</summary>
	public void Hold(Vector3 world, float seconds) {
		// The extra step after the release lets the frame see the lifted finger.
		Input.SetMouse(ScreenPoint(world), true);
		EngineHost.Seconds(seconds);
		Input.SetMouse(ScreenPoint(world), false);
		EngineHost.Step();
	}

	/// <summary>A short tap on a world point.</summary>
	public void Tap(Vector3 world) {
		// 0.02 seconds is a little over one frame at the 60 frames a second that Run counts.
		Hold(world, 0.02f);
	}

	/// <summary>Walks the ninja right or left (holding on that half of the screen) until it passes x.</summary>
	public void WalkTo(float x) {
		bool right = x > ninja.transform.position.x;
		// Holds at 90% or 10% of the screen width, at mid height.
		Vector3 side = new Vector3(right ? Screen.width * 0.9f : Screen.width * 0.1f, Screen.height * 0.5f, 0);
		Input.SetMouse(side, true);
		// Stops on death, after 600 steps, or once the ninja is past x. For WalkTo(3) from 0,
		// right is true and stepping ends when the position reaches 3. If x equals the current
		// position, right is false, so the ninja walks left until it is just past x.
		for (int i = 0; i < 600 && !ninja.Dead && (x > ninja.transform.position.x) == right; i++)
			EngineHost.Step();
		Input.SetMouse(side, false);
		EngineHost.Step();
	}

	/// <summary>The overlay's animation: the fade reaches black, or clears.</summary>
	public void OverlayAnimation() {
		// Stands in for the fade clips: a pending trigger jumps the overlay straight to its end
		// colour and is reset, so it acts once. If both triggers are pending, Fade Out runs second
		// and the overlay ends clear.
		if (overlay.animator.GetBool("Fade In")) {
			overlay.animator.ResetTrigger("Fade In");
			overlay.overlay.color = Color.black;
		}
		if (overlay.animator.GetBool("Fade Out")) {
			overlay.animator.ResetTrigger("Fade Out");
			overlay.overlay.color = new Color(0, 0, 0, 0);
		}
	}

	/// <summary>Runs frames for the given seconds, playing the overlay's animation as it is asked for.</summary>
	public void Run(float seconds) {
		// Frame count is ceil(seconds × 60): 0.5 gives 30 frames, 0.01 gives 1, and 0 gives none.
		// The overlay is checked before each step.
		for (int i = 0; i < Mathf.CeilToInt(seconds * 60); i++) {
			OverlayAnimation();
			EngineHost.Step();
		}
	}
}
