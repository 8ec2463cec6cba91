using System;
using System.Linq;
using Fabric;
using UnityEngine;

/// <summary>The boss levels' objects, built and wired as the levels hold them, and the player's part: taps through the
/// camera's input manager and walking with the horizontal axis.</summary>
static class BossScene {
	public static int HitBoxLayer => LayerMask.NameToLayer("Enemy Hit Box");
	static int FloorMask => 1 << LayerMask.NameToLayer("Floor");

	public static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0) {
		var go = new GameObject(name);
		if (parent) go.transform.SetParent(parent, false);
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}

	public static T Box<T>(GameObject go, float w, float h, bool trigger = false) where T : Collider2D {
		T c = go.AddComponent<T>();
		if (c is BoxCollider2D box) box.size = new Vector2(w, h);
		else ((CircleCollider2D)(object)c).radius = w / 2;
		c.isTrigger = trigger;
		return c;
	}

	static T Off<T>(T behaviour) where T : Behaviour { behaviour.enabled = false; return behaviour; }
	static Animator Anim(string name, Transform parent) => Go(name, parent).AddComponent<Animator>();
	static AnimationCurve Ramp(float seconds, float value = 1) => AnimationCurve.Linear(0, 0, seconds, value);

	/// <summary>A PlatformMover, waiting, that moves its object up by `up` in a second.</summary>
	static PlatformMover Mover(string name, Transform parent, float up) {
		PlatformMover mover = Off(Go(name, parent).AddComponent<PlatformMover>());
		mover.motion.curve = Ramp(1, up);
		return mover;
	}

	/// <summary>A Signal as the inspector wires it.</summary>
	public static Signal Signal(GameObject target, string method) => new Signal { target = target, method = method };

	/// <summary>The level around a boss: a floor whose top is y 0; the ninja (mover, floor and wall detectors, attack
	/// splash) standing at x, y; the main camera (input manager, or CoreInputManager in the Core, aim swords, follow, hit
	/// effect, score manager with its exit, sound manager); Fabric audio with a listener for each event named.</summary>
	public static Ninja Level(float ninjaX, float ninjaY = 0.5f, bool core = false, params string[] soundEvents) {
		LayerMask.SetUserLayers("Player", "Player Attacking", "Enemy Hit Box", "Floor");
		GameObject floor = Go("Floor", null, 0, -0.5f);
		floor.layer = LayerMask.NameToLayer("Floor");
		Box<BoxCollider2D>(floor, 200, 1);
		GameObject fabric = Go("Fabric");
		foreach (string group in new[] { "SFX Group", "Music Group" }) Go(group, fabric.transform).AddComponent<GroupComponent>();
		foreach (string e in soundEvents) {
			GameObject listener = Go(e, fabric.transform.Find("SFX Group"));
			listener.AddComponent<EventListener>()._eventName = e;
			listener.AddComponent<AudioComponent>();
		}
		fabric.AddComponent<EventManager>();
		fabric.AddComponent<FabricDestroyer>();

		GameObject ninja = Go("Ninja", null, ninjaX, ninjaY);
		ninja.tag = "Player"; ninja.layer = LayerMask.NameToLayer("Player");
		ninja.AddComponent<Rigidbody2D>();
		Box<BoxCollider2D>(ninja, 0.5f, 1);
		GameObject feet = Go("Floor Detector", ninja.transform, 0, -0.5f);
		Box<BoxCollider2D>(feet, 0.3f, 0.2f, true);
		Mover mover = ninja.AddComponent<Mover>();
		mover.floorDetector = feet.AddComponent<FloorDetector>(); mover.floorLayerMask = FloorMask;
		mover.walkMaxSpeed = 5; mover.freeMoveAcceleration = 25; mover.freeMoveMaxSpeed = 0.5f;
		Animator model = Anim("Model", Go("Model Rotator", ninja.transform).transform);
		Anim("Spirit Glow Effect", ninja.transform);
		GameObject splash = Go("Attack Splash", ninja.transform);
		Off(Box<BoxCollider2D>(splash, 1, 1, true));
		GameObject front = Go("Wall Detector", ninja.transform, 0.3f, 0);
		Box<BoxCollider2D>(front, 0.1f, 0.6f, true);
		Ninja n = ninja.AddComponent<Ninja>();
		GameTest.KarmaTextOver(n);
		n.attackSplash = splash.AddComponent<AttackSplash>(); n.wallDetector = front.AddComponent<NinjaWallDetector>();
		n.animator = model; n.attackPositionRaycastLayers = FloorMask;
		n.delayForKillAnimation = 0.3f; n.postAttackJumpForce = 300;

		GameObject cam = Go("Main Camera", null, ninjaX, ninjaY + 2);
		cam.tag = "MainCamera";
		cam.AddComponent<Camera>().orthographicSize = 10;
		InputManager input = core ? cam.AddComponent<CoreInputManager>() : cam.AddComponent<InputManager>();
		input.rayCastLayer = 1 << HitBoxLayer; input.aimSwords = Go("Aim Swords", cam.transform).AddComponent<AimSwords>();
		input.aimSwords.animator = input.aimSwords.gameObject.AddComponent<Animator>();
		cam.AddComponent<CameraFollow>().shakeMultiplier = 0.9f;
		Off(cam.AddComponent<HitEffectPositionOffsetter>());
		cam.AddComponent<SoundManager>();
		Exit exit = Go("Exit", null, ninjaX + 100, 0).AddComponent<Exit>();
		GameObject hole = Go("Exit Hole", exit.transform);
		hole.SetActive(false);
		exit.exitHole = hole.AddComponent<ExitHole>();
		cam.AddComponent<ScoreManager>().exit = exit;
		return n;
	}

	/// <summary>An enemy as its prefab holds it: a kinematic body with its collider, a "Hit Box" child on the layer taps
	/// find, and a "Ninja Damage Box". A boss's part scores nothing.</summary>
	public static T Enemy<T>(string name, Transform parent, float x, float y) where T : Enemy => EnemyOn<T>(Go(name, parent, x, y));

	static T EnemyOn<T>(GameObject go) where T : Enemy {
		go.AddComponent<Rigidbody2D>().isKinematic = true;
		Box<BoxCollider2D>(go, 1, 1, true);
		GameObject hit = Go("Hit Box", go.transform);
		hit.layer = HitBoxLayer;
		Box<BoxCollider2D>(hit, 1.2f, 1.2f, true);
		GameObject damage = Go("Ninja Damage Box", go.transform);
		Box<BoxCollider2D>(damage, 0.6f, 0.6f, true);
		damage.AddComponent<NinjaDamageBox>();
		T enemy = go.AddComponent<T>();
		enemy.animator = go.AddComponent<Animator>(); enemy.grantScore = false;
		return enemy;
	}

	/// <summary>Runs frames until the condition holds (or the seconds run out); true when it held.</summary>
	public static bool RunUntil(Func<bool> condition, float seconds) {
		for (int i = 0; i < seconds * 60; i++) {
			if (condition()) return true;
			EngineHost.Step();
		}
		return condition();
	}

	/// <summary>The player holds left or right until the ninja is at x, then lets go.</summary>
	public static void Walk(Ninja ninja, float x) {
		Input.SetAxis("Horizontal", Mathf.Sign(x - ninja.transform.position.x));
		RunUntil(() => Mathf.Abs(ninja.transform.position.x - x) < 0.3f, 5);
		Input.SetAxis("Horizontal", 0);
		RunUntil(() => ninja.Grounded, 2);
	}

	/// <summary>The player taps the enemy's hit box for a frame; frames run until the ninja has landed from the attack.</summary>
	public static void Attack(Ninja ninja, Enemy enemy) {
		Vector3 screen = Camera.main.WorldToScreenPoint(enemy.transform.Find("Hit Box").position);
		Input.SetMouse(screen, true);
		EngineHost.Step();
		Input.SetMouse(screen, false);
		EngineHost.Step();
		RunUntil(() => !ninja.AttackInProgress && ninja.Grounded, 5);
	}

	/// <summary>The tank: a body driven by BobcatMover, its cannon pivot, lid and cannon animators, sounds and driver, three
	/// Garriza riders hidden in it; low flippers at both ends of the arena end each steamroll; a wall and a fader that
	/// its death removes.</summary>
	public static Bobcat Bobcat(float x, float leftEnd, float rightEnd) {
		GameObject tank = Go("Bobcat", null, x, 1.5f);
		tank.AddComponent<Rigidbody2D>().gravityScale = 0;
		Box<BoxCollider2D>(tank, 4, 3);
		BobcatMover mover = tank.AddComponent<BobcatMover>();
		mover.acceleration = 5000; mover.maxSpeed = 6; mover.brakingScale = 0.9f;
		Transform pivot = Go("Cannon Pivot", tank.transform, 0, 1.5f).transform;
		Bobcat bobcat = tank.AddComponent<Bobcat>();
		bobcat.cannonPivot = pivot;
		for (int i = 0; i < 3; i++) {
			BobcatGarriza rider = Enemy<BobcatGarriza>("Garriza " + i, tank.transform, 0, 1.5f);
			rider.motion.curve = Ramp(0.5f, 1.5f);
			rider.gameObject.SetActive(false);
			bobcat.hp.Add(rider.gameObject);
		}
		bobcat.obstructors.Add(Go("Exit Wall", null, rightEnd + 3, 2));
		bobcat.faders.Add(Go("Smoke", tank.transform));
		bobcat.faders[0].AddComponent<SpriteRenderer>();
		bobcat.sequence.AddRange(new[] { global::Bobcat.Mode.Idle, global::Bobcat.Mode.Steamroll, global::Bobcat.Mode.Cannon, global::Bobcat.Mode.CoolOff });
		bobcat.cannonTime = 1; bobcat.maxAngle = 10; bobcat.deltaModifier = 0.1f;
		bobcat.cannonRotationAcceleration = 1; bobcat.cannonRotationMaxSpeed = 3;
		BobCatAnimator animator = tank.AddComponent<BobCatAnimator>();
		animator.cannonAnimator = pivot.gameObject.AddComponent<Animator>();
		animator.lidAnimator = Anim("Lid", tank.transform);
		BobcatSounds sounds = tank.AddComponent<BobcatSounds>();
		GameObject wheels = EngineHost.Prefab("Wheels Sound"), cannon = EngineHost.Prefab("Cannon Rotation Sound");
		wheels.AddComponent<AudioSource>();
		wheels.AddComponent<VelocityLoopSound>().soundEvent = "Bobcat/Wheels";
		cannon.AddComponent<AudioSource>();
		sounds.wheelsSoundPrefab = wheels.transform; sounds.cannonRotationSoundPrefab = cannon.transform;
		sounds.wheelsFadeSpeed = sounds.cannonFadeSpeed = 2;
		BobcatDriver driver = tank.AddComponent<BobcatDriver>();
		driver.turret = pivot; driver.newMaxSpeed = 8;
		foreach (float end in new[] { leftEnd, rightEnd }) Trigger<BobcatFlipper>("Bobcat Flipper", end, 0.5f, 1, 1);
		return bobcat;
	}

	/// <summary>Bobcat Reborn: it enters from the right to its intro target; its axe (a rotator at the body's centre, the
	/// blade 3 out) swings down on the ninja's side; three axe targets on the floor, each with its glow, split and waste
	/// (mover, sprite, pixel); the outro (mass disabler and fader, base split, camera height modifiers).</summary>
	public static BobcatReborn BobcatReborn(float x, float introX, float[] targetXs) {
		GameObject boss = Go("Bobcat Reborn", null, x, 1.5f);
		boss.SetActive(false);
		boss.AddComponent<Rigidbody2D>().gravityScale = 0;
		Box<BoxCollider2D>(boss, 4, 3);
		BobcatMover mover = boss.AddComponent<BobcatMover>();
		mover.acceleration = 5000; mover.maxSpeed = 6; mover.brakingScale = 0.8f;
		BobcatReborn reborn = boss.AddComponent<BobcatReborn>();
		reborn.bobcatMover = mover; reborn.idleTime = reborn.axeRaiseTime = reborn.rampageTime = 0.5f;
		reborn.rampageSpeed = 3; reborn.rampageBrakeScale = 0.8f; reborn.distanceForAxe = 4.5f;
		reborn.smashHeight = 1.6f; reborn.smashDistance = 1;
		reborn.ninjaHopper = Go("Ninja Hopper").AddComponent<NinjaHopper>();
		reborn.axeRotator = Off(Go("Axe Pivot", boss.transform).AddComponent<PlatformRotator>());
		reborn.axeRotator.motion.curve = Ramp(0.5f, 90);
		GameObject blade = Go("Axe", reborn.axeRotator.transform, 0, 3);
		Box<BoxCollider2D>(blade, 1, 1, true);
		BobcatRebornAxe axe = blade.AddComponent<BobcatRebornAxe>();
		axe.bobcat = reborn;
		reborn.leftContactPoint = axe.leftContactPoint = Go("Left Contact", blade.transform, -0.5f, 0.5f).transform;
		reborn.rightContactPoint = axe.rightContactPoint = Go("Right Contact", blade.transform, 0.5f, 0.5f).transform;
		reborn.upperAxeMover = Mover("Upper Axe", boss.transform, 0.5f);
		reborn.lowerAxeMover = Mover("Lower Axe", boss.transform, -0.5f);
		reborn.torsoMotion = Mover("Torso", boss.transform, 0.2f); reborn.damageFlasher = boss.AddComponent<Flasher>();
		reborn.damageFlasher.spriteRenderers = new System.Collections.Generic.List<SpriteRenderer> { Go("Body", boss.transform).AddComponent<SpriteRenderer>() };
		reborn.damageFlasher.flashValue = 1;
		reborn.finalSplit = Go("Final Split", boss.transform).AddComponent<SplitToPieces>();
		boss.AddComponent<BobcatRebornIntro>().introTarget = Go("Intro Target", null, introX, 1.5f).transform;

		BobcatRebornOutro outro = Go("Outro").AddComponent<BobcatRebornOutro>();
		outro.massDisabler = outro.gameObject.AddComponent<MassDisabler>();
		outro.massDisabler.targets = new[] { Go("Arena Walls") };
		outro.massFader = outro.gameObject.AddComponent<MassFader>();
		outro.splittingBase = Go("Base", outro.transform).AddComponent<SplitToPieces>();
		outro.highHeightModifier = Go("High Camera", outro.transform).AddComponent<CameraHeightModifier>();
		outro.lowHeightModifier = Go("Low Camera", outro.transform).AddComponent<CameraHeightModifier>();
		outro.newHeightModifier = Go("New Camera", outro.transform).AddComponent<CameraHeightModifier>();
		outro.newHeightModifier.cameraYOffset = 5;
		foreach (float tx in targetXs) {
			BobcatRebornAxeTarget t = Trigger<BobcatRebornAxeTarget>("Axe Target", tx, 0.75f, 2, 1.5f);
			t.outro = outro; t.splitToPieces = t.gameObject.AddComponent<SplitToPieces>();
			GameObject glow = Go("Glow", t.transform);
			glow.AddComponent<SpriteRenderer>();
			t.glowFader = Off(glow.AddComponent<AlphaFadeIn>()); t.wasteMover = Mover("Waste", t.transform, 2);
			t.wasteMover.gameObject.SetActive(false);
			t.wasteTransform = Go("Waste Sprite", t.transform).transform;
			t.wastePixel = Go("Waste Pixel", t.transform).transform;
			t.wastePixel.localScale = new Vector3(1, 0.5f, 1);
		}
		boss.SetActive(true);
		return reborn;
	}

	public class Core {
		public CoreOrb orb; public GarrizaShell[] shells; public CoreGuard guard; public CoreGuardEye eye;
		public ShootHeatSeekerFromAnimation[] cannons; public CoreCockpit cockpit; public CoreDamageTarget target;
		public CoreFistAnimationEvents[] fists; public CoreCockpitAnimationEvents head; public CoreBlackSpirit blackSpirit;
		public PlatformMover exitGate;
	}

	static Splitter Breakable(string name, Transform parent, float y, float w, float h, string breaker) {
		GameObject go = Go(name, parent, 0, y);
		go.layer = LayerMask.NameToLayer("Floor");
		Box<BoxCollider2D>(go, w, h);
		Splitter splitter = go.AddComponent<Splitter>();
		splitter.counterPartName = breaker; splitter.splitToPieces = go.AddComponent<SplitToPieces>();
		return splitter;
	}

	/// <summary>The Core, two rooms high: room 0's floor (top at y 10, broken by a fist) over room 1's (top at y 0). In
	/// room 0 the orb and its three Garriza shells, the guard over them (eye with its hurt effect and two armour pieces,
	/// laser, two cannons firing heat seekers from a pool); above, the cockpit (damage target, head, cannons, two fists,
	/// three pipe spawners), the black spirit following it, and the win signals that open the exit gate.</summary>
	public static Core CoreLevel() {
		var core = new Core();
		Transform root = Go("Core").transform;
		var rooms = new CoreRoom[2];
		for (int i = 0; i < 2; i++) {
			CoreRoom room = rooms[i] = Go("Room " + i, root, 0, 10 - 10 * i).AddComponent<CoreRoom>();
			room.cockPitPoint = Go("Cockpit Point", room.transform, 0, 7).transform;
			room.leftSideAttackPoint = Go("Left Side", room.transform, -8, 1).transform;
			room.rightSideAttackPoint = Go("Right Side", room.transform, 8, 1).transform;
			room.upAttackPoint = Go("Up Attack", room.transform, 0, 6).transform;
			room.splitterCollider = Breakable("Room Floor", room.transform, -0.5f, 20, 1, "Fist Hit Box").GetComponent<Collider2D>();
		}

		GameObject cockpitGo = Go("Core Cockpit", root, 0, 17);
		CoreCockpit cockpit = core.cockpit = cockpitGo.AddComponent<CoreCockpit>();
		cockpit.rooms = rooms;
		cockpit.returnRotationMotion.curve = Ramp(0.5f);
		cockpit.heightChangers = Go("Spin Height Changers", root);
		cockpit.heightChangers.SetActive(false);
		cockpit.introSideHitPoints = new[] { Go("Intro Left", root, -8, 12).transform, Go("Intro Right", root, 8, 12).transform };
		cockpit.laserAnimator = Anim("Laser", cockpitGo.transform);
		cockpit.headAnimator = Anim("Head", cockpitGo.transform);
		cockpit.cannonAnimator = Anim("Cannon", cockpitGo.transform);
		cockpit.cannonAnimatorTwo = Anim("Cannon Two", cockpitGo.transform); cockpit.spinStartSpeed = 90;
		cockpit.introDelay = cockpit.fistIntroDelay = cockpit.upAttackDelay = 0.5f;
		cockpit.pipeSpawners = new[] { -6, 0, 6 }.Select(x => {
			PipeSpawner pipe = Go("Pipe", root, x, 19).AddComponent<PipeSpawner>();
			pipe.animator = pipe.gameObject.AddComponent<Animator>(); pipe.spawnAtStart = pipe.activated = false;
			return pipe;
		}).ToArray();
		core.fists = new[] { -8, 8 }.Select(x => {
			GameObject go = Go(x < 0 ? "Left Fist" : "Right Fist", root, x, 12);
			go.AddComponent<Rigidbody2D>().isKinematic = true;
			Box<BoxCollider2D>(Go("Fist Hit Box", go.transform), 1.5f, 1.5f, true);
			CoreFist fist = go.AddComponent<CoreFist>();
			fist.cockpit = cockpit; fist.fistAnimator = go.AddComponent<Animator>(); fist.aimTime = 1;
			CoreFistAnimationEvents events = go.AddComponent<CoreFistAnimationEvents>();
			events.coreFist = fist; events.secondaryFist = x > 0;
			return events;
		}).ToArray();
		cockpit.leftFist = core.fists[0].coreFist; cockpit.rightFist = core.fists[1].coreFist;
		cockpit.fistAnimators = core.fists.Select(f => f.coreFist.fistAnimator).ToArray();
		CoreDamageTarget target = cockpit.coreDamageTarget = core.target = Enemy<CoreDamageTarget>("Core Damage Target", cockpitGo.transform, 0, -2);
		target.hp = 2; target.cockpit = cockpit; target.damageFlasher = target.gameObject.AddComponent<SpriteFlasher>();

		GameObject spirit = Go("Black Spirit", root, 0, 17);
		spirit.SetActive(false);
		CollectableSpirit collectable = Off(spirit.AddComponent<CollectableSpirit>());
		collectable.trailRenderer = spirit.AddComponent<TrailRenderer>(); collectable.model = Go("Model", spirit.transform);
		collectable.animator = collectable.model.AddComponent<Animator>();
		collectable.distanceForLaunch = 30; collectable.startSpeed = collectable.maxSpeed = 10; collectable.acceleration = 1;
		collectable.idleThreshold = 0.5f; collectable.trailDelay = 0.5f;
		CoreBlackSpirit black = core.blackSpirit = spirit.AddComponent<CoreBlackSpirit>();
		black.spiritRenderer = spirit.AddComponent<SpriteRenderer>();
		black.spiritRenderer.color = Color.black;
		black.collectableSpirit = collectable; black.followTarget = spirit.AddComponent<FollowTarget>();
		black.followTarget.target = cockpitGo.transform;
		black.floatMotion.curve = Ramp(1);
		black.target = Go("Spirit Target", root, 0, 3).transform; black.animator = spirit.AddComponent<Animator>();
		spirit.SetActive(true);
		core.head = cockpit.headAnimator.gameObject.AddComponent<CoreCockpitAnimationEvents>();
		core.head.cockpit = cockpit; core.head.blackSpirit = black;
		core.head.splitToPieces = core.head.gameObject.AddComponent<SplitToPieces>();
		core.exitGate = Mover("Exit Gate", root, 3);
		CoreWinSignals win = Go("Win Signals", root).AddComponent<CoreWinSignals>();
		win.blackSpirit = black;
		win.signals = new[] { Signal(core.exitGate.gameObject, "Open") };

		GameObject guardGo = Go("Core Guard", root, 0, 15);
		CoreGuard guard = core.guard = guardGo.AddComponent<CoreGuard>();
		guard.animator = guardGo.AddComponent<Animator>();
		guard.rotatingPart = Go("Rotating Part", guardGo.transform).transform;
		guard.cannonAnimator = Anim("Cannon 1", guard.rotatingPart);
		guard.cannonAnimatorTwo = Anim("Cannon 2", guard.rotatingPart);
		guard.glowAnimator = Off(Anim("Glow", guardGo.transform));
		guard.laserAnimators = new[] { Anim("Laser", guardGo.transform) };
		guard.rotationSpeed = 2; guard.shootPrepareTime = 0.5f; guard.shootTime = 1;
		guard.spinPrepareRotationSpeed = 5; guard.spinThreshold = 5;
		guard.deathSignals = new[] { Signal(cockpitGo, "Activate") };
		guard.deathSplitToPieces = guardGo.AddComponent<SplitToPieces>();
		guard.flyerKiller = guardGo.AddComponent<ForestBossFlyerKiller>();
		guard.flasher = guardGo.AddComponent<SpriteFlasher>(); guard.songLock = guardGo.AddComponent<SongLock>();
		CoreGuardEye eye = core.eye = Enemy<CoreGuardEye>("Eye", guardGo.transform, 0, -2);
		eye.hp = 3; eye.coreGuard = guard; eye.partFlasher = eye.gameObject.AddComponent<SpriteFlasher>();
		eye.GetComponent<Rigidbody2D>().gravityScale = 0; // held in the guard once a recovery frees its body
		guard.laserAnimators[0].transform.localPosition = new Vector3(0, 3);
		eye.ignoreLaser = Box<BoxCollider2D>(guard.laserAnimators[0].gameObject, 0.2f, 0.2f, true);
		CoreGuardEyeHurtEffect hurt = eye.gameObject.AddComponent<CoreGuardEyeHurtEffect>();
		hurt.coreGuard = guard;
		hurt.splitToPieceses = new[] { Go("Armour 1", eye.transform).AddComponent<SplitToPieces>(), Go("Armour 2", eye.transform).AddComponent<SplitToPieces>() };
		GameObject missile = EngineHost.Prefab("Heat Seeker");
		missile.AddComponent<Rigidbody2D>().gravityScale = 0;
		Box<CircleCollider2D>(missile, 0.5f, 0, true);
		HeatSeeker seeker = missile.AddComponent<HeatSeeker>();
		seeker.particles = missile.AddComponent<ParticleSystem>();
		seeker.lifeTime = 1; seeker.introRotationSpeed = 20; seeker.introDeacceleration = 0.9f;
		seeker.thresholdForChase = 1; seeker.acceleration = 50; seeker.maxSpeed = 3;
		SubPool pool = Go("Heat Seeker Pool").AddComponent<SubPool>();
		pool.prefab = missile.transform;
		core.cannons = new[] { guard.cannonAnimator, guard.cannonAnimatorTwo }.Select((a, i) => {
			a.transform.localPosition = new Vector3(i == 0 ? -2 : 2, 0);
			ShootHeatSeekerFromAnimation cannon = a.gameObject.AddComponent<ShootHeatSeekerFromAnimation>();
			cannon.shootPosition = a.transform; cannon.shootForce = 300; cannon.ignoreTarget = eye;
			cannon.pooler = a.gameObject.AddComponent<Pooler>();
			cannon.pooler.pool = pool;
			return cannon;
		}).ToArray();

		CoreOrb orb = core.orb = Go("Core Orb", root, 0, 16).AddComponent<CoreOrb>();
		orb.heightChangers = Go("Orb Height Changers", orb.transform);
		orb.aimVisuals = new[] { Go("Aim", orb.transform) };
		orb.onOffLaserAnimators = new[] { Anim("Orb Laser", orb.transform) };
		orb.introSpeed = 30;
		orb.deathSignals = new[] { Signal(guardGo, "Awaken") };
		core.shells = new[] { -6f, 5, 8 }.Select(x => Enemy<GarrizaShell>("Garriza Shell", root, x, 10.5f)).ToArray();
		foreach (GarrizaShell shell in core.shells) shell.coreOrb = orb;
		((CoreInputManager)Camera.main.GetComponent<InputManager>()).garrizaShells = core.shells;
		return core;
	}

	/// <summary>The guard's eye after a hurt, as its recovery animation leaves it: the event RecoverFromHurting, and the
	/// eye's collider that the clip keys back on.</summary>
	public static void EyeRecovers(CoreGuardEye eye) {
		eye.RecoverFromHurting();
		eye.GetComponent<Collider2D>().enabled = true;
	}

	/// <summary>The fists' side attack animation plays to its end and sends its event from both fists.</summary>
	public static bool SideAttackEnds(Core core) {
		if (!RunUntil(() => core.cockpit.fistAnimators[0].GetBool("Side Hit"), 3)) return false;
		foreach (Animator fist in core.cockpit.fistAnimators) fist.ResetTrigger("Side Hit");
		foreach (CoreFistAnimationEvents fist in core.fists) fist.EndSideAttack();
		return true;
	}

	/// <summary>The slime monster's room, its floor the sewer pipe the hands come up through: the monster with its death
	/// animation's events (a splitter, particles, the key inside it); a hand spawner at each pipe (the first on, the
	/// others waiting for the level's signal) raising a pooled slime hand (arm with spikes, wall sensor, intro scale)
	/// from under the floor below the ninja; a ceiling the hands turn back at; the outro with the roof and the key.</summary>
	public static SlimeMonster SlimeLevel(float[] pipeXs) {
		GameObject.Find("Floor").AddComponent<SlimeHandPipeCollider>();
		Box<BoxCollider2D>(Go("Ceiling", null, 0, 8), 200, 1);
		GameObject hand = EngineHost.Prefab("Slime Hand");
		SlimeHand h = EnemyOn<SlimeHand>(hand);
		h.introScalerHelper = hand.AddComponent<IntroScalerColliderEnabler>();
		h.introScalerHelper.colliders = new[] { hand.GetComponent<Collider2D>() };
		h.hitboxDelay = 0.2f;
		GameObject model = Go("Model", hand.transform);
		h.animator = model.AddComponent<Animator>();
		h.introScaler = h.introScalerHelper.introScale = model.AddComponent<IntroScale>();
		h.introScaler.curve.curve = Ramp(0.5f);
		GameObject sensor = Go("Wall Sensor", hand.transform, 0, 0.6f);
		Box<BoxCollider2D>(sensor, 0.4f, 0.4f, true);
		h.wallSensor = sensor.AddComponent<SlimeHandWallSensor>();
		h.wallSensor.slimeHand = h;
		SlimeArm arm = h.slimeArm = Go("Arm", hand.transform).AddComponent<SlimeArm>();
		arm.animator = arm.gameObject.AddComponent<Animator>(); arm.slimeHand = h;
		arm.handConnection = Go("Arm Connection", hand.transform, 0, -0.5f).transform;
		h.armEnd = arm.armEnd = Go("Arm End", arm.transform).transform;
		arm.connectionMask = Go("Mask", hand.transform).transform;
		arm.connectionMaskPosition = Go("Mask Position", hand.transform).transform;
		arm.returnMotion.curve = AnimationCurve.Linear(0, 1, 1, 0);
		arm.colliderDelay = 1; arm.returnDistanceFactor = 0.1f;
		GameObject spikes = Go("Spikes", arm.transform);
		Box<BoxCollider2D>(spikes, 0.3f, 0.5f, true);
		arm.spikes = spikes.AddComponent<Spikes>();
		SubPool pool = Go("Slime Hand Pool").AddComponent<SubPool>();
		pool.prefab = hand.transform;

		GameObject monsterGo = Go("Slime Monster", null, 0, 12);
		SlimeMonster monster = monsterGo.AddComponent<SlimeMonster>();
		monster.animator = monsterGo.AddComponent<Animator>();
		monsterGo.SetActive(false);
		SlimeMonsterDeathAnimationEvents death = monsterGo.AddComponent<SlimeMonsterDeathAnimationEvents>();
		death.splitters = new[] { Breakable("Monster Body", monsterGo.transform, 0, 4, 4, "") };
		death.particleSystems = new[] { Go("Death Particles", monsterGo.transform).AddComponent<ParticleSystem>() };
		death.keyObject = Go("Key In Monster", monsterGo.transform);
		monsterGo.SetActive(true);
		monster.connectedSpawners = pipeXs.Select((x, i) => {
			SlimeHandSpawner spawner = Go("Slime Hand Spawner", null, x, -1).AddComponent<SlimeHandSpawner>();
			spawner.pool = pool; spawner.spawnArea = Off(Box<BoxCollider2D>(Go("Spawn Area", spawner.transform), 1, 1, true));
			spawner.spawnArea.transform.localScale = new Vector3(10, 1, 1);
			spawner.pipePosition = Go("Pipe", spawner.transform).transform;
			spawner.warningParticles = Go("Warning", spawner.transform).AddComponent<ParticleSystem>();
			spawner.splashParticles = Go("Splash", spawner.transform).AddComponent<ParticleSystem>();
			spawner.warningParticleTime = 0.5f; spawner.ninjaTooCloseDistance = 0.5f; spawner.spawnTime = 1;
			spawner.activated = i == 0;
			return spawner;
		}).ToArray();
		SlimeManOutro outro = Go("Slime Man Outro").AddComponent<SlimeManOutro>();
		outro.roofMover = Mover("Roof", null, 5); outro.key = Go("Key", null, 0, 2);
		outro.key.SetActive(false);
		outro.keyAppearDelay = 1;
		return monster;
	}

	public class Dragon {
		public ToxicDragon dragon; public ToxicDragonHeadbang headbang; public ToxicDragonBouncer bouncer;
		public PlatformMover risingWaste, freedomGate; public Rigidbody2D torso;
	}

	static Pooler SplashPooler(string name, Transform parent) {
		GameObject splash = EngineHost.Prefab(name);
		splash.AddComponent<Poolable>();
		Pooler pooler = Go(name + " Pooler", parent).AddComponent<Pooler>();
		pooler.pool = Go(name + " Pool").AddComponent<SubPool>();
		pooler.pool.prefab = splash.transform;
		return pooler;
	}

	static T Trigger<T>(string name, float x, float y, float w, float h) where T : MonoBehaviour {
		GameObject go = Go(name, null, x, y);
		Box<BoxCollider2D>(go, w, h, true);
		return go.AddComponent<T>();
	}

	static Transform Spot(string name, float x, float y, float angle) {
		Transform spot = Go(name, null, x, y).transform;
		spot.rotation = Quaternion.Euler(0, 0, angle);
		return spot;
	}

	/// <summary>The Toxic Dragon's level, left to right over a waste pool under the floor: the dragon (a head body with a
	/// collider child, a torso, splash pools), the intro trigger with its lurk spot and the rising waste, the waste's
	/// surface and depth stopper, a lurk sensor on the ninja and two lurk events, the waste stopper, the headbang spot
	/// with the gate's bouncer and the freedom point, and the outro.</summary>
	public static Dragon DragonLevel(Ninja ninja) {
		var d = new Dragon();
		GameObject root = Go("Toxic Dragon", null, 6, -8), head = Go("Head", root.transform);
		head.AddComponent<Rigidbody2D>().isKinematic = true;
		Box<BoxCollider2D>(Go("Head Collider", head.transform), 1, 1, true);
		head.AddComponent<Animator>();
		ToxicDragon dragon = d.dragon = head.AddComponent<ToxicDragon>();
		head.AddComponent<ToxicDragonAnimations>();
		dragon.headRotator = head.AddComponent<LerpRotationToVelocity>();
		dragon.lurkMotion.curve = Ramp(1, 2);
		dragon.jumpForce = 500; dragon.attackSplashPooler = SplashPooler("Attack Splash", root.transform);
		dragon.returnToWasteSplashPooler = SplashPooler("Waste Splash", root.transform);
		GameObject torso = Go("Torso", root.transform, -1.5f, 0), torsoDamage = Go("Torso Damage", torso.transform);
		d.torso = torso.AddComponent<Rigidbody2D>();
		d.torso.gravityScale = 0;
		Off(Box<BoxCollider2D>(torso, 1, 1, true));
		Box<BoxCollider2D>(torsoDamage, 0.8f, 0.8f, true);
		torsoDamage.AddComponent<NinjaDamageBox>();
		dragon.localPositionResetter = root.AddComponent<LocalPositionResetter>();

		Box<BoxCollider2D>(Go("Lurk Sensor", ninja.transform), 0.2f, 0.2f, true).gameObject.AddComponent<ToxicDragonLurkSensor>().toxicDragon = dragon;
		Trigger<ToxicDragonEnterWater>("Waste Surface", 20, -4, 200, 0.5f);
		Trigger<ToxicDragonDepthStopper>("Depth Stopper", 20, -10, 200, 1);
		d.risingWaste = Mover("Rising Waste", null, 2);
		d.risingWaste.motion.timeScale = 0.1f;
		GameObject intro = Go("Dragon Intro", null, 2, 1);
		intro.SetActive(false);
		Box<BoxCollider2D>(intro, 1, 2, true);
		ToxicDragonIntro i = intro.AddComponent<ToxicDragonIntro>();
		i.toxicDragon = dragon; i.lurkSpot = Spot("Intro Lurk Spot", 6, -6, 70); i.risingWaste = d.risingWaste;
		i.risingWasteDelay = 1;
		intro.SetActive(true);
		ToxicDragonLurkEvent lurk = Trigger<ToxicDragonLurkEvent>("Lurk Event", 12, 1, 1, 2);
		lurk.lurkSpot = Spot("Lurk Spot", 18, -6, 100); lurk.flip = true; lurk.jumpForce = 450;
		ToxicDragonWasteStopper stopper = Trigger<ToxicDragonWasteStopper>("Waste Stopper", 20, 1, 1, 2);
		stopper.risingWaste = d.risingWaste; stopper.targetHeightObject = Go("Waste Height", null, 0, 1).transform;
		stopper.riseSpeed = 2;
		ToxicDragonLurkEvent late = Trigger<ToxicDragonLurkEvent>("Late Lurk Event", 24, 1, 1, 2);
		late.lurkSpot = Spot("Late Lurk Spot", 22, -6, 90);
		stopper.disableEvents = new[] { late };

		d.headbang = Off(Go("Headbang Spot", null, 26, -6).AddComponent<ToxicDragonHeadbang>());
		d.headbang.transform.rotation = Quaternion.Euler(0, 0, 45);
		d.headbang.toxicDragon = dragon; d.headbang.freedomPoint = Go("Freedom Point", null, 31, 0).transform;
		d.headbang.lurkInterval = 3; d.headbang.signalDelay = 1;
		d.freedomGate = Mover("Freedom Gate", null, 3);
		d.headbang.freedomSignals = new[] { Signal(d.freedomGate.gameObject, "Open") };
		d.bouncer = Trigger<ToxicDragonBouncer>("Gate", 30, -2, 1, 8);
		d.bouncer.force = new Vector2(-1500, 0); d.bouncer.gateAnimator = d.bouncer.gameObject.AddComponent<Animator>();
		ToxicDragonOutro outro = Trigger<ToxicDragonOutro>("Dragon Outro", 34, 0, 1, 12);
		outro.targetRotationObject = Spot("Outro Rotation", 34, 0, -90);
		outro.torsoBodys = new[] { d.torso };
		return d;
	}
}
