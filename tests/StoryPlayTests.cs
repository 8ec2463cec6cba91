/*
 * Each fact loads a fresh story level through StoryPlayLevel.Load, sometimes with a callback that
 * adds or retunes objects before play starts. It then drives the level with taps, holds, walks and
 * stepped engine time (Run, Seconds, Step) and asserts on the ninja, enemies, score, mechanisms
 * and saved PlayerPrefs counters. Most facts end by requiring EngineHost.Errors to be empty, so
 * any error logged during play fails them. Shot and ClimberPath build extra fixtures inside a Load
 * callback, and Field reads private state the game exposes no other way.
 */
using UnityEngine;
using Xunit;

/// <summary>Story level play: moving by taps, combat, damage and checkpoints, mechanisms (jobs 3 to 6).</summary>
public class StoryPlayTests : GameTest {
	[Fact]
	public void HoldingBesideTheNinjaWalksItThereTheCameraFollowsAndATapOnAnEnemyAttacksIt() {
		StoryPlayLevel level = StoryPlayLevel.Load();
		Ninja ninja = level.ninja;
		float startX = ninja.transform.position.x;

		// Holding a point 3 units to the ninja's right for half a second must carry it 2 to 3
		// units, so it ends short of the point or on it, and must turn it to face right.
		level.Hold(ninja.transform.position + Vector3.right * 3, 0.5f);
		float walkedTo = ninja.transform.position.x;
		Assert.InRange(walkedTo - startX, 2f, 3f);
		Assert.True(ninja.transform.right.x > 0);
		// Half a second after the hold ends, the ninja has not drifted (two decimals) and the
		// camera's x has caught up with it.
		EngineHost.Seconds(0.5f);
		Assert.Equal(walkedTo, ninja.transform.position.x, 2);
		Assert.Equal(walkedTo, level.camera.transform.position.x, 2);

		// The level's spawner already has a slime out at load, so Spawns[0] exists without
		// waiting.
		Enemy slime = level.spawner.Spawns[0];
		// The tap takes effect at once: the ninja is set to attack and the slime is marked
		// beingAttacked before any time passes.
		level.Tap(slime.transform.position);
		Assert.True(ninja.GoingForAttack);
		Assert.Equal(Enemy.HealthState.beingAttacked, slime.StateOfHealth);
		EngineHost.Seconds(0.5f);
		// Half a second later the ninja faces left and stands 0 to 1 unit right of the slime, and
		// the slime is dying.
		Assert.True(ninja.transform.right.x < 0);
		Assert.InRange(ninja.transform.position.x - slime.transform.position.x, 0f, 1f);
		Assert.True(slime.Dying);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AnAttackedEnemyDiesSplitsAndItsSpiritsAndALevelSpiritBringKarmaAndTheComboCounts() {
		StoryPlayLevel level = StoryPlayLevel.Load();
		// Walking to x = 1 picks up the level spirit, which deactivates it and adds 14 karma.
		level.WalkTo(1);
		level.Run(1);
		Assert.False(level.collectable.gameObject.activeSelf);
		Assert.Equal(14, level.score.CollectedKarma);

		Enemy slime = level.spawner.Spawns[0];
		// Keep the slime's first body part so its detachment (null parent) can show the body split
		// apart after death.
		BodyPart top = slime.splitToPieces.bodyParts[0];
		level.Tap(slime.transform.position);
		level.Run(1);
		Assert.True(slime.Dead);
		Assert.False(slime.gameObject.activeSelf);
		Assert.Null(top.transform.parent);
		level.Run(1.5f);
		// 14 from the level spirit plus two more amounts of 14 from the slime gives 42, and the
		// karma text shows the same total.
		Assert.Equal(14 + 2 * 14, level.score.CollectedKarma);
		Assert.Equal(14 + 2 * 14, level.karmaText.Karma);
		// The kill makes a combo of one, read from the private longestCombo field.
		Assert.Equal(1, Field<int>(level.score, "longestCombo"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AnArmouredSlimeRecoversFromItsFirstHitWalksAgainAndTheSecondTapKillsIt() {
		// The callback changes the pool prefab before anything spawns, so the slime taken from the
		// pool has 2 hp, a walk speed of 1 and the armour hurt effect with its split armour and
		// torso parts.
		StoryPlayLevel level = StoryPlayLevel.Load(l => {
			GameObject prefab = l.spawner.poolPrefab.gameObject;
			prefab.GetComponent<Enemy>().hp = 2;
			prefab.GetComponent<Mover>().walkMaxSpeed = 1;
			FactoryBMHurtEffect armour = prefab.AddComponent<FactoryBMHurtEffect>();
			armour.recoverDelay = 0.2f;
			armour.knockBackSlowDown = 0.9f;
			armour.armorSplitToPieces = Child(prefab, "Armour").AddComponent<SplitToPieces>();
			GameObject torso = Child(prefab, "Torso");
			torso.AddComponent<SpriteRenderer>();
			armour.torsoHack = torso.AddComponent<TeknoGarrizaTorsoHack>();
		});
		Enemy slime = level.spawner.Spawns[0];
		level.Tap(slime.transform.position);
		level.Run(0.5f);
		// The ninja walks back to x = -3 before the slime is checked for recovery.
		level.WalkTo(-3);
		level.Run(0.5f);
		Assert.Equal(Enemy.HealthState.healthy, slime.StateOfHealth);
		// Another 0.2 s moves the slime off this x, showing it walks again once healthy.
		float recoveredX = slime.transform.position.x;
		level.Run(0.2f);
		Assert.NotEqual(recoveredX, slime.transform.position.x, 2);

		level.Tap(slime.transform.position);
		// The second tap kills it. Karma is 2 × 14 with no 14 for the level spirit, since the
		// ninja never went right to x = 1.
		level.Run(2.5f);
		Assert.True(slime.Dead);
		Assert.Equal(2 * 14, level.score.CollectedKarma);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ANinjaKilledInHisKillPauseStaysDownWithoutInputUntilTheRestart() {
		StoryPlayLevel level = StoryPlayLevel.Load();
		Ninja ninja = level.ninja;
		Enemy slime = level.spawner.Spawns[0];
		level.Tap(slime.transform.position);
		// RunUntil must see the ninja attacking within its limit of 2, or the fact fails here.
		Assert.True(BossScene.RunUntil(() => ninja.Attacking, 2));

		// Damage lands while the ninja is attacking the slime.
		ninja.TakeDamage(slime.transform);
		EngineHost.Seconds(0.5f);
		// Half a second after the hit, his body is kinematic and input is off, so taps do nothing.
		Assert.True(ninja.GetComponent<Rigidbody2D>().isKinematic);
		Assert.False(level.input.inputOn);
		// After 2.5 s he is alive with input back. The fact reads through StoryPlayLevel.Current
		// because a restart may have replaced the level object.
		level.Run(2.5f);
		Assert.False(StoryPlayLevel.Current.ninja.Dead);
		Assert.True(StoryPlayLevel.Current.input.inputOn);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ALevelSpiritWithoutASpawnerDisappearsAtItsAnimationsEnd() {
		StoryPlayLevel level = StoryPlayLevel.Load();
		// SendMessage calls Disappear by name; a spirit with no spawner must deactivate itself at
		// once.
		level.collectable.SendMessage("Disappear");
		Assert.False(level.collectable.gameObject.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ALargeSpiritCountedOverTheNinjaMarksTheLevelsLargeSpiritFound() {
		// The callback raises the level spirit's worth to 1000 before play. Collecting it must
		// show "1000" and mark the large spirit found.
		StoryPlayLevel level = StoryPlayLevel.Load(l => l.collectable.karmaWorth = 1000);
		level.WalkTo(1);
		level.Run(1);
		Assert.Equal("1000", level.karmaText.GetComponent<TextMesh>().text);
		Assert.True(level.score.IsLargeSpiritFound);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void SpikesKillTheNinjaWhoAfterTheDelayStandsAtTheCheckpointWithTheLevelReset() {
		PlatformMover door = null;
		Lever lever = null;
		Key key = null;
		// The door stands at x 9. The lever at 5.5 sends Open for one direction and Close for the
		// other, the key sits at 4.5 tilted 30°, and spikes are at 7.
		StoryPlayLevel level = StoryPlayLevel.Load(l => {
			door = l.AddDoor(9);
			lever = l.AddLever(5.5f, new[] { StoryPlayLevel.Signal(door, "Open") }, new[] { StoryPlayLevel.Signal(door, "Close") });
			key = l.AddKey(4.5f);
			key.physicalKey.rotation = Quaternion.Euler(0, 0, 30);
			l.AddSpikes(7);
		});
		Vector3 keyStart = key.transform.position;
		// Walking to 5 passes the key at 4.5, so the ninja carries it.
		level.WalkTo(5);
		Assert.Equal(key, Key.CarriedKey);
		// Walking to 8 crosses the lever at 5.5, which flips it so it no longer activates left,
		// then the spikes at 7 kill him. The checkpoint is current, his head falls free, and the
		// deaths counter reads 1.
		level.WalkTo(8);
		Assert.True(level.ninja.Dead);
		Assert.Equal(level.checkpoint, Checkpoint.currentCheckpoint);
		Assert.False(lever.ActivatingLeft);
		Assert.Null(level.ninjaHead.transform.parent);
		Assert.Equal(1, PlayerPrefs.GetInt(DataManager.DeathsKey()));

		// A tap and 2.5 s bring him back alive at x = 3 with the lever flipped back, the key at
		// its start and no longer carried, and the head reattached.
		level.Tap(level.ninja.transform.position);
		level.Run(2.5f);
		Assert.False(level.ninja.Dead);
		Assert.Equal(3f, level.ninja.transform.position.x, 2);
		Assert.True(lever.ActivatingLeft);
		Assert.Equal(keyStart, key.transform.position);
		// On its tilted physical key, the sprite and particles are back at their own start.
		Assert.Equal(1f, Mathf.Abs(key.keySprite.transform.localRotation.w), 3);
		Assert.Equal(1f, Mathf.Abs(key.keyParticles.transform.localRotation.w), 3);
		Assert.Null(Key.CarriedKey);
		Assert.NotNull(level.ninjaHead.transform.parent);
		// The respawned ninja walks normally, and StoryPlayLevel.Current is still the same level,
		// so the checkpoint restart did not reload it.
		level.WalkTo(2);
		Assert.Equal(2f, level.ninja.transform.position.x, 0);
		Assert.Same(level, StoryPlayLevel.Current);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ALeverOpensItsDoorAlongTheCurveAndClosesItAndAKeyOpensItsGate() {
		PlatformMover door = null;
		Lever lever = null;
		Key key = null;
		KeyGate gate = null;
		StoryPlayLevel level = StoryPlayLevel.Load(l => {
			// The door stands at 8, the lever at 5.5, the key at 10 and the gate at 12.5.
			door = l.AddDoor(8);
			lever = l.AddLever(5.5f, new[] { StoryPlayLevel.Signal(door, "Open") }, new[] { StoryPlayLevel.Signal(door, "Close") });
			key = l.AddKey(10);
			gate = l.AddGate(12.5f);
		});
		float closedY = door.transform.position.y;
		// Walking to 4.5 already reaches the lever at 5.5 and flips it.
		level.WalkTo(4.5f);
		Assert.False(lever.ActivatingLeft);
		level.Run(0.4f);
		// 0.4 s into the opening the door has risen only 1.1 to 1.8 units; 0.5 s after reaching
		// 7.2 it is fully up at closedY + 3.
		Assert.InRange(door.transform.position.y - closedY, 1.1f, 1.8f);
		level.WalkTo(7.2f);
		level.Run(0.5f);
		Assert.Equal(closedY + 3, door.transform.position.y, 2);

		// The key at 10 is carried by x = 11. Standing at 11.8 beside the gate for 1.5 s uses up
		// the key, switches off the gate's collider, brings its top platform to y 5.5 and adds one
		// to the keys counter.
		level.WalkTo(11);
		Assert.Equal(key, Key.CarriedKey);
		level.WalkTo(11.8f);
		level.Run(1.5f);
		Assert.False(key.gameObject.activeSelf);
		Assert.False(gate.GetComponent<Collider2D>().enabled);
		Assert.Equal(2.5f + 1 + 2, gate.platformMoverTop.transform.position.y, 2);
		Assert.Equal(1, PlayerPrefs.GetInt(DataManager.KeysKey()));

		// Walking back to 4 crosses the lever leftwards. The door closes again and the levers
		// counter reaches 2, one for each flip.
		level.WalkTo(4);
		level.Run(1.2f);
		Assert.True(lever.ActivatingLeft);
		Assert.Equal(closedY, door.transform.position.y, 2);
		Assert.Equal(2, PlayerPrefs.GetInt(DataManager.LeversKey()));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ACameraZoneAndALiftHeedOnlyTheNinjaAndARollerCarriesHim() {
		GameObject zoneShot = null, liftShot = null;
		Transform lift = null;
		StoryPlayLevel level = StoryPlayLevel.Load(l => {
			// The camera zone is a 4 × 3 trigger at x 6 whose follow point is at x 8. The lift is
			// a 2 × 3 trigger at x 12. A shot sits in each, and the roller at x 18 turns 90° about
			// z with a 1.2 square trigger cog.
			GameObject zone = l.Root("Camera Zone", 6, 1.7f);
			StoryPlayLevel.Box<BoxCollider2D>(zone, 4, 3, true);
			zone.AddComponent<CameraHorizontalFollowPoint>().followObject = l.Root("Camera Point", 8, 0.5f).transform;
			lift = l.Root("Lift", 12, 1.7f).transform;
			StoryPlayLevel.Box<BoxCollider2D>(lift.gameObject, 2, 3, true);
			lift.gameObject.AddComponent<LiftNinjaParenter>().lift = lift;
			zoneShot = Shot(l, 6);
			liftShot = Shot(l, 12);
			GameObject roller = l.Root("Roller", 18, -0.6f);
			roller.AddComponent<Roller>().rotation = new Vector3(0, 0, 90);
			StoryPlayLevel.Box<BoxCollider2D>(Child(roller, "Cog"), 1.2f, 1.2f, true);
		});
		// A shot in the zone neither takes the camera off the ninja nor, leaving it, gives it back.
		level.Run(1);
		// The shot resting in the zone from the start leaves the camera at x 0.
		Assert.Equal(0f, level.camera.transform.position.x, 1);
		level.WalkTo(5);
		level.Run(1);
		// The ninja entering the zone (x 5) moves the camera to the follow point at x 8.
		Assert.Equal(8f, level.camera.transform.position.x, 1);
		zoneShot.transform.position = new Vector3(6, 8, 0);
		level.Run(1);
		Assert.Equal(8f, level.camera.transform.position.x, 1);

		// A shot in the lift does not count as the ninja, nor does its leaving take him out.
		lift.SendMessage("HandleNinjaParenting");
		// With only the shot inside, parenting does not take the ninja.
		Assert.Null(level.ninja.transform.parent);
		level.WalkTo(12);
		// With the ninja in the lift, moving the shot out and parenting again still makes the lift
		// his parent.
		liftShot.transform.position = new Vector3(12, 8, 0);
		level.Run(0.2f);
		lift.SendMessage("HandleNinjaParenting");
		Assert.Same(lift, level.ninja.transform.parent);

		// The roller's cog under his floor detector takes him on.
		level.ninja.transform.parent = null;
		Input.SetMouse(new Vector3(Screen.width * 0.9f, Screen.height * 0.5f, 0), true);
		Assert.True(BossScene.RunUntil(() => level.ninja.OnRotatingPlatform, 5));
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// A weightless rigidbody with a small circle trigger at the ninja's height: a body other than
	/// the ninja that enters the zone and lift triggers.
	/// </summary>
	static GameObject Shot(StoryPlayLevel level, float x) {
		GameObject shot = level.Root("Shot", x, 1.7f);
		shot.AddComponent<Rigidbody2D>().gravityScale = 0;
		StoryPlayLevel.Box<CircleCollider2D>(shot, 0.3f, 0.3f, true);
		return shot;
	}

	[Fact]
	public void AMovingPlatformSweepsEachAxisOverItsFullAmount() {
		MovingPlatform platform = null;
		StoryPlayLevel.Load(l => {
			platform = l.Root("Moving Platform", 20, 4).AddComponent<MovingPlatform>();
			(platform.moveXAmount, platform.moveXSpeed, platform.moveYAmount, platform.moveYSpeed) = (4, 2, 1, 1);
		});
		// Offsets are tracked from the start point (20, 4). Only the positive x extreme is
		// checked; the ranges allow for the overshoot of discrete steps.
		float maxX = 0, maxY = 0, minY = 0;
		// 240 engine steps must let x reach its full 4 and y swing through ±1.
		for (int i = 0; i < 240; i++) {
			EngineHost.Step();
			Vector3 offset = platform.transform.position - new Vector3(20, 4, 0);
			(maxX, maxY, minY) = (Mathf.Max(maxX, offset.x), Mathf.Max(maxY, offset.y), Mathf.Min(minY, offset.y));
		}
		Assert.InRange(maxX, 3.95f, 4.1f);
		Assert.InRange(maxY, 0.95f, 1.1f);
		Assert.InRange(minY, -1.1f, -0.95f);
	}

	[Fact]
	public void AClimberDoneWithItsPathTakesTheNextPathItIsGivenLater() {
		Climber climber = null;
		ClimberPath first = null, second = null;
		StoryPlayLevel.Load(l => {
			GameObject go = l.Root("Climber", 20, 3);
			go.AddComponent<Rigidbody2D>().gravityScale = 0;
			climber = go.AddComponent<Climber>();
			climber.ninjaDamageBoxObject = StoryPlayLevel.Box<BoxCollider2D>(Child(go, "Ninja Damage Box"), 0.8f, 0.8f, true).gameObject;
			StoryPlayLevel.Box<BoxCollider2D>(Child(go, "Hit Box"), 1, 1, true);
			climber.followObject = Child(go, "Follow Object").transform;
			climber.introScale = Child(go, "Model").AddComponent<IntroScale>();
			climber.exitScaleMotion = StoryPlayLevel.Curve(0.5f, 1);
			first = ClimberPath(l, new Vector3(21, 3), new Vector3(22, 3));
			second = ClimberPath(l, new Vector3(22, 4.5f), new Vector3(22, 6));
		});
		// Each path takes 0.5 s. After 1.5 s on the first path, from (21, 3) to (22, 3), the
		// climber stands at x 22.
		climber.WakeUp();
		climber.Embark(first);
		EngineHost.Seconds(1.5f);
		Assert.Equal(22f, climber.transform.position.x, 1);

		// A path given after the first one has finished is taken up: 1.5 s later the climber is at
		// the second path's end, y 6.
		climber.SetNextPath(second);
		EngineHost.Seconds(1.5f);
		Assert.Equal(6f, climber.transform.position.y, 1);
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// The root is placed at the first point and each child at the point minus the first point, so
	/// the points sit at the given coordinates when the root has no rotation or scale. An empty
	/// points array throws at points[0].
	/// </summary>
	static ClimberPath ClimberPath(StoryPlayLevel level, params Vector3[] points) {
		GameObject go = level.Root("Climber Path", points[0].x, points[0].y);
		var path = go.AddComponent<ClimberPath>();
		path.time = 0.5f;
		path.moveCurve = AnimationCurve.Linear(0, 0, 1, 1);
		path.pathType = Holoville.HOTween.PathType.Linear;
		path.pathObjects = new System.Collections.Generic.List<Transform>();
		foreach (Vector3 point in points) path.pathObjects.Add(Child(go, "Point", point.x - points[0].x, point.y - points[0].y).transform);
		return path;
	}

	[Fact]
	public void ALaserSwitchedOffByItsLeverLetsTheNinjaPassAndAProjectileKillsIt() {
		Laser laser = null;
		ShootFromAnimation turret = null;
		StoryPlayLevel level = StoryPlayLevel.Load(l => {
			// The laser stands at 4.5. The lever at 2 sends Disable to the laser in one direction
			// and nothing in the other. The turret is at 12.
			laser = l.AddLaser(4.5f);
			l.AddLever(2, new[] { StoryPlayLevel.Signal(laser, "Disable") }, new Signal[0]);
			turret = l.AddTurret(12);
		});
		// Passing the lever at 2 switches the laser off, so walking through 4.5 to 6.5 leaves him
		// alive.
		level.WalkTo(6.5f);
		Assert.False(level.ninja.Dead);

		// Turned towards the turret, so the shot meets the ninja's body before its detectors.
		level.WalkTo(6);
		// Shoot returns the projectile's transform. After a second the ninja is dead, with his
		// death spot at the shot's x to one decimal.
		Transform shot = turret.Shoot();
		level.Run(1);
		Assert.True(level.ninja.Dead);
		Assert.Equal(shot.position.x, level.ninja.deathSpot.transform.position.x, 1);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void WithNoCheckpointTakenADeathReloadsTheLevel() {
		// Without a checkpoint, and with spikes at 2, walking to 3 kills the ninja.
		StoryPlayLevel level = StoryPlayLevel.Load(l => l.AddSpikes(2), withCheckpoint: false);
		level.WalkTo(3);
		Assert.True(level.ninja.Dead);

		// 2.5 s later a new level is current. The old ninja is destroyed, so Unity's bool
		// conversion of it is false, and the new ninja stands at the start, x 0, in "Level 1".
		level.Run(2.5f);
		StoryPlayLevel reloaded = StoryPlayLevel.Current;
		Assert.NotSame(level, reloaded);
		Assert.False(level.ninja);
		Assert.Equal("Level 1", Application.loadedLevelName);
		Assert.False(reloaded.ninja.Dead);
		Assert.Equal(0f, reloaded.ninja.transform.position.x, 1);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void RestartFromTheMenuReloadsTheLevelEvenPastACheckpoint() {
		StoryPlayLevel level = StoryPlayLevel.Load();
		// Walking to 4 takes the checkpoint. The menu restart still reloads the level within 0.5 s
		// and puts the ninja at x 0, not at the checkpoint.
		level.WalkTo(4);
		Assert.Equal(level.checkpoint, Checkpoint.currentCheckpoint);

		level.manager.RestartLevelFromMenu();
		level.Run(0.5f);
		Assert.NotSame(level, StoryPlayLevel.Current);
		Assert.Equal(0f, StoryPlayLevel.Current.ninja.transform.position.x, 1);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ASpawnerTakesSlimesFromThePoolAndAKilledSlimeGoesBackToIt() {
		Spawner waiting = null;
		StoryPlayLevel level = StoryPlayLevel.Load(l => {
			// A second spawner at x 20 shares the pool prefab but starts switched off, with a 0.5
			// s start delay.
			waiting = l.Root("Waiting Spawner", 20, 0.5f).AddComponent<Spawner>();
			(waiting.poolPrefab, waiting.startDelay, waiting.activated) = (l.spawner.poolPrefab, 0.5f, false);
		});
		Enemy slime = level.spawner.Spawns[0];
		// Spawned slimes are parented under an object named "Slime".
		Assert.Equal("Slime", slime.transform.parent.name);
		level.Tap(slime.transform.position);
		level.Run(1);
		// The killed slime leaves the spawner's list within a second.
		Assert.Empty(level.spawner.Spawns);
		level.WalkTo(-2);

		// After the ninja walks back to -2 and 3.5 s pass, a different, active slime has been
		// spawned.
		level.Run(3.5f);
		Enemy next = level.spawner.Spawns[0];
		Assert.NotSame(slime, next);
		Assert.True(next.gameObject.activeSelf);
		// A second later the old slime is ready for reuse, inactive, and its first body part is
		// back under its SplitToPieces.
		level.Run(1);
		Assert.True(slime.ReadyForPull);
		Assert.False(slime.gameObject.activeSelf);
		Assert.Equal(slime.splitToPieces.transform, slime.splitToPieces.bodyParts[0].transform.parent);
		// A spawner whose start delay ends while it is off spawns nothing.
		Assert.Empty(waiting.Spawns);
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// Reads a non-public instance field declared on the target's runtime type. If no field has
	/// that name, GetField returns null and the call throws NullReferenceException; a wrong T
	/// throws InvalidCastException.
	/// </summary>
	static T Field<T>(object target, string name) {
		return (T)target.GetType().GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(target);
	}
}
