using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BossTests : GameTest {
	[Fact]
	public void BobcatCyclesItsModesLosesARiderInEachCoolOffDiesAndIsDrivenOut() {
		Ninja ninja = BossScene.Level(-10, 0.5f, false, "Bobcat/Wheels");
		Bobcat bobcat = BossScene.Bobcat(4, -4, 14);
		GameObject tank = bobcat.gameObject, wall = bobcat.obstructors[0];
		var modes = new List<Bobcat.Mode>();
		bool turningHeard = false;

		for (int i = 0; i < 3; i++) {
			BobcatGarriza rider = null;
			Assert.True(BossScene.RunUntil(() => {
				Bobcat.Mode mode = bobcat.sequence.First(bobcat.IsMode);
				if (modes.Count == 0 || modes.Last() != mode) modes.Add(mode);
				// The cannon's rotation sound plays while it turns.
				turningHeard |= mode == Bobcat.Mode.Cannon && bobcat.PreviousRotationSpeed > 1
					&& tank.GetComponentsInChildren<AudioSource>().Any(s => s.name.StartsWith("Cannon") && !s.GetComponent<AudioFadeOut>());
				rider = bobcat.hp.Select(g => g.GetComponent<BobcatGarriza>()).FirstOrDefault(g => g.gameObject.activeSelf && !g.Dead);
				return mode == Bobcat.Mode.CoolOff && rider != null && rider.motion.Completion >= 1;
			}, 20), "rider " + i + " up in a CoolOff");
			// The rider is up, and stays up, while the tank cools off: the ninja cuts it.
			BossScene.Attack(ninja, rider);
			Assert.True(BossScene.RunUntil(() => rider.Dead, 1));
			BossScene.Walk(ninja, tank.transform.position.x > 5 ? 17 : -8);
		}
		Assert.Equal(new[] { Bobcat.Mode.Idle, Bobcat.Mode.Steamroll, Bobcat.Mode.Cannon, Bobcat.Mode.CoolOff }, modes.Take(4));
		Assert.True(turningHeard);
		Assert.True(BossScene.RunUntil(() => !bobcat, 1));
		EngineHost.Step();
		Assert.False(wall);
		Assert.True(tank.GetComponent<BobCatAnimator>().lidAnimator.GetBool("Open"));

		float x = tank.transform.position.x;
		BossScene.Signal(tank, "MoveRight").Invoke();
		EngineHost.Seconds(1);
		Assert.True(tank.transform.position.x > x + 3);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheBobcatLeversPushZonePushesTheAirborneNinjaAndLeavesHisDetectorsAlone() {
		// Held in the air, his body and wall detector in the zone and his floor detector under it.
		Ninja ninja = BossScene.Level(0, 3);
		ninja.GetComponent<Rigidbody2D>().gravityScale = 0;
		GameObject push = new GameObject("Lever Push");
		push.transform.position = new Vector3(0, 3.5f, 0);
		BossScene.Box<BoxCollider2D>(push, 3, 1.6f, true);
		push.AddComponent<BobcatLeverHack>();
		EngineHost.Seconds(0.5f);
		Assert.True(ninja.transform.position.x > 0.5f);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void BobcatRebornDrivesInAndItsAxeBreaksThreeTargetsRaisingTheWasteThenTheOutroRuns() {
		Ninja ninja = BossScene.Level(0);
		BobcatReborn boss = BossScene.BobcatReborn(24, 12, new[] { 9.5f, 1.25f, -6.75f });
		BobcatRebornAxeTarget[] targets = Object.FindObjectsOfType<BobcatRebornAxeTarget>();
		float low = targets[0].wasteMover.transform.position.y;
		System.Func<int, float> waste = i => targets[i].wasteMover.transform.position.y;

		Assert.True(BossScene.RunUntil(() => boss.enabled, 5));
		Assert.InRange(boss.transform.position.x, 11, 13);
		Material flash = boss.damageFlasher.spriteRenderers[0].material;
		var flashes = new List<float>();
		System.Func<bool, bool> seen = done => { flashes.Add(flash.GetFloat("_FlashAmount")); return done; };
		Assert.True(BossScene.RunUntil(() => boss.hp == 2, 3));
		Assert.True(BossScene.RunUntil(() => seen(waste(0) > low + 1), 2));
		Assert.True(BossScene.RunUntil(() => seen(boss.hp == 1), 10));
		// Its damage flash goes on, and stays off between flashes (a quarter second is 15 frames).
		Assert.Contains(1, flashes);
		Assert.True(flashes.Count(f => f == 0) > 30);
		Assert.True(BossScene.RunUntil(() => waste(1) > low + 1, 2));
		BossScene.Walk(ninja, -8);
		Assert.True(BossScene.RunUntil(() => !boss.gameObject.activeSelf, 10));
		Assert.False(targets[2].GetComponent<Collider2D>().enabled);

		EngineHost.Seconds(2);
		Assert.All(targets, t => Assert.Equal(low, t.wasteMover.transform.position.y, 2));
		Assert.Equal(5, Camera.main.GetComponent<CameraFollow>().yOffset);
		Assert.False(GameObject.Find("Arena Walls"));
		Assert.False(GameObject.Find("High Camera") || GameObject.Find("Low Camera"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void CoreFallsOrbGuardAndCockpitInTurnAndItsBlackSpiritSendsTheWinSignals() {
		Ninja ninja = BossScene.Level(0, 10.5f, true);
		BossScene.Core core = BossScene.CoreLevel();
		EngineHost.Step();

		// The orb: its shells are cut, the last one kills it, and its death wakes the guard.
		foreach (GarrizaShell shell in core.shells) {
			BossScene.Attack(ninja, shell);
			Assert.True(BossScene.RunUntil(() => shell.Dead, 2));
		}
		Assert.False(core.orb.aimVisuals[0].activeSelf);
		Assert.True(BossScene.RunUntil(() => core.guard.animator.GetBool("Spin"), 3));

		// The guard: each hurt of its eye has the cannons fire heat seekers, then it spins again; the third hit kills it.
		SubPool missiles = Object.FindObjectOfType<SubPool>();
		for (int hit = 0; hit < 3; hit++) {
			Transform hitBox = core.eye.transform.Find("Hit Box");
			Assert.True(BossScene.RunUntil(() => hitBox.gameObject.activeInHierarchy && hitBox.gameObject.layer == BossScene.HitBoxLayer, 6));
			BossScene.Attack(ninja, core.eye);
			if (hit == 2) break;
			BossScene.Walk(ninja, -8);
			Assert.True(BossScene.RunUntil(() => core.guard.cannonAnimator.GetBool("Fire"), 3));
			core.guard.cannonAnimator.ResetTrigger("Fire");
			core.guard.animator.ResetTrigger("Spin");
			foreach (ShootHeatSeekerFromAnimation cannon in core.cannons) cannon.ShootHeatSeeker();
			// Pooled missiles start each launch in the intro phase again.
			Assert.All(missiles.poolables.Where(m => !m.ReadyForPull), m => Assert.Equal(20, ((HeatSeeker)m).introRotationSpeed));
			Assert.True(BossScene.RunUntil(() => core.guard.animator.GetBool("Spin"), 4));
			BossScene.EyeRecovers(core.eye);
		}
		Assert.Equal(2, missiles.poolables.Count); // the second volley flew the first one's missiles again

		// The cockpit: its fists' intro, then in each room a side attack, a spin with its damage target out, and after the
		// first hit an up attack that breaks the room's floor; the second hit kills it.
		Assert.True(BossScene.RunUntil(() => core.cockpit.fistAnimators[0].GetBool("Start Intro"), 3));
		Assert.True(BossScene.SideAttackEnds(core) && BossScene.SideAttackEnds(core));
		Assert.True(BossScene.RunUntil(() => core.target.gameObject.activeSelf, 2));
		// A pipe wave just before the hit that stops the spin still lets the next wave spawn.
		core.fists[1].SpawnFromPipes();
		BossScene.Attack(ninja, core.target);
		CoreFist upFist = core.cockpit.rightFist;
		Assert.True(BossScene.RunUntil(() => upFist.fistAnimator.GetBool("Hit"), 5));
		core.fists[1].StopAiming();
		upFist.transform.position = new Vector3(upFist.transform.position.x, 10.5f);
		core.fists[1].SpawnFromPipes();
		Assert.True(BossScene.RunUntil(() => core.cockpit.pipeSpawners[0].animator.GetBool("Spawning"), 0.5f));
		Assert.True(BossScene.RunUntil(() => ninja.transform.position.y < 1 && ninja.Grounded, 4));
		Assert.True(BossScene.SideAttackEnds(core));
		Assert.True(BossScene.RunUntil(() => core.target.gameObject.activeSelf, 2));
		BossScene.Attack(ninja, core.target);
		Assert.True(core.cockpit.headAnimator.GetBool("Die"));

		// Its death animation frees the black spirit, which floats down, turns white and is collected.
		core.head.Die();
		core.head.ActivateBlackSpirit();
		Assert.True(BossScene.RunUntil(() => core.blackSpirit.animator.GetBool("Turn White"), 3));
		core.blackSpirit.spiritRenderer.color = Color.white;
		Assert.True(BossScene.RunUntil(() => !core.blackSpirit.gameObject.activeSelf, 5));
		EngineHost.Seconds(1);
		Assert.Equal(14, Camera.main.GetComponent<ScoreManager>().CollectedKarma);
		Assert.True(core.exitGate.transform.position.y > 2.9f);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void SlimeMonsterHandsRiseFromThePipesAndAreCutThenItDiesOnItsSignalAndTheOutroRuns() {
		Ninja ninja = BossScene.Level(0);
		SlimeMonster monster = BossScene.SlimeLevel(new[] { 0f, 11 });
		SlimeHandSpawner first = monster.connectedSpawners[0], second = monster.connectedSpawners[1];
		System.Func<SlimeHandSpawner, SlimeHand> newHand = spawner => {
			SlimeHand hand = null;
			Assert.True(BossScene.RunUntil(() => (hand = spawner.Spawns?.Select(e => (SlimeHand)e).FirstOrDefault(e => e.StateOfHealth == Enemy.HealthState.healthy)) != null, 3));
			return hand;
		};
		// Each hand comes up under the ninja, who steps aside and cuts it.
		System.Action<SlimeHand> cut = hand => {
			BossScene.Walk(ninja, hand.transform.position.x + 2.5f);
			Assert.True(BossScene.RunUntil(() => hand.transform.position.y > 0.5f, 2));
			BossScene.Attack(ninja, hand);
			Assert.True(BossScene.RunUntil(() => hand.Dead, 2));
		};

		cut(newHand(first));
		Assert.True(monster.animator.GetBool("Attack"));
		SlimeHand left = newHand(first);
		// The ninja moves on to the second pipe; the level's signals switch the spawners over.
		BossScene.Walk(ninja, 10);
		BossScene.Signal(first.gameObject, "Deactivate").Invoke();
		BossScene.Signal(second.gameObject, "Activate").Invoke();
		cut(newHand(second));
		Assert.True(BossScene.RunUntil(() => left.ReadyForPull, 10), "the left hand turns back at the ceiling and goes");
		SlimeHand last = newHand(second);
		EngineHost.Seconds(0.1f);
		Assert.Equal(1, SlimeHandSpawner.SpawnCount);

		BossScene.Signal(monster.gameObject, "Die").Invoke();
		Assert.True(monster.animator.GetBool("Die"));
		Assert.True(BossScene.RunUntil(() => last.Dead, 1));
		EngineHost.Seconds(0.1f);
		Assert.Equal(0, SlimeHandSpawner.SpawnCount);
		Assert.False(first.activated || second.activated);
		SlimeMonsterDeathAnimationEvents death = monster.GetComponent<SlimeMonsterDeathAnimationEvents>();
		death.SplitNextObject();
		death.EnableNextParticles();
		death.EnableKey();
		Assert.True(death.particleSystems[0].gameObject.activeSelf && death.keyObject.activeSelf);
		Assert.False(death.splitters[0].GetComponent<Collider2D>().enabled);
		SlimeManOutro outro = Object.FindObjectOfType<SlimeManOutro>();
		BossScene.Signal(outro.gameObject, "Activate").Invoke();
		EngineHost.Seconds(1.1f);
		Assert.True(outro.key.activeSelf);
		Assert.True(outro.roofMover.transform.position.y > 4);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ASlimeHandLeavingItsPipeOpensItsFistAndTheMonsterDiesPastASpawnerThatNeverStarted() {
		BossScene.Level(0);
		SlimeMonster monster = BossScene.SlimeLevel(new[] { 0f });
		SlimeHand hand = null;
		Assert.True(BossScene.RunUntil(() => (hand = (SlimeHand)monster.connectedSpawners[0].Spawns?.FirstOrDefault()) != null, 3));
		// What the pipe's entrance does: the hand goes in and dwells, and once the far hand is back it retreats.
		hand.OccupyPipe();
		EngineHost.Seconds(1);
		hand.RetreatFromPipe();
		EngineHost.Seconds(hand.exitPipeAnimationDelay + 0.1f);
		Assert.False(hand.animator.GetBool("Fist"));

		GameObject later = new GameObject("Later Slime Hand Spawner");
		later.SetActive(false);
		monster.connectedSpawners = monster.connectedSpawners.Append(later.AddComponent<SlimeHandSpawner>()).ToArray();
		BossScene.Signal(monster.gameObject, "Die").Invoke();
		Assert.True(monster.animator.GetBool("Die"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ToxicDragonLurksAndLeapsUntilTheWasteStopsThenHeadbangsFreeAndTheOutroRuns() {
		Ninja ninja = BossScene.Level(0);
		BossScene.Dragon d = BossScene.DragonLevel(ninja);
		ToxicDragon dragon = d.dragon;
		Rigidbody2D head = dragon.GetComponent<Rigidbody2D>();
		Transform body = dragon.transform.parent;
		System.Func<bool> leapsAndSinks = () => BossScene.RunUntil(() => dragon.CurrentMode == ToxicDragon.Mode.Attack, 3)
			&& BossScene.RunUntil(() => head.isKinematic, 4);

		// The intro: the dragon lurks at its spot, leaps from the waste and sinks back; the waste starts rising.
		BossScene.Walk(ninja, 4);
		Assert.Equal(ToxicDragon.Mode.Lurk, dragon.CurrentMode);
		Assert.Equal(new Vector3(6, -6), GameObject.Find("Intro Lurk Spot").transform.position);
		Assert.True(leapsAndSinks());
		Assert.True(GameObject.Find("Attack Splash Pool").GetComponent<SubPool>().poolables.Count == 1
			&& GameObject.Find("Waste Splash Pool").GetComponent<SubPool>().poolables.Count > 0);
		Assert.True(d.risingWaste.transform.position.y > 0.1f);
		// A lurk event on the way sets its spot and jump force.
		BossScene.Walk(ninja, 13);
		Assert.Equal(450, dragon.jumpForce);
		Assert.InRange(body.position.x, 17.5f, 18);
		Assert.True(leapsAndSinks());
		// The waste stopper: the waste settles at its height and the later lurk event is gone.
		BossScene.Walk(ninja, 24);
		Assert.False(d.risingWaste.enabled);
		EngineHost.Seconds(2);
		Assert.Equal(1, d.risingWaste.transform.position.y, 1);
		Assert.True(body.position.x < 20);

		// The headbang: it leaps at the gate and is thrown back until the gate gives; then it is free and the outro runs.
		BossScene.Signal(d.headbang.gameObject, "Activate").Invoke();
		Assert.True(BossScene.RunUntil(() => d.bouncer.gateAnimator.GetBool("Rumble"), 3));
		Assert.True(BossScene.RunUntil(() => head.isKinematic, 4));
		Assert.Equal(0, d.freedomGate.transform.position.y);
		BossScene.Signal(d.bouncer.gameObject, "Disable").Invoke();
		Assert.True(BossScene.RunUntil(() => d.freedomGate.transform.position.y > 2.9f, 8));
		Assert.True(dragon.GetComponent<Animator>().GetBool("Pain"));
		Assert.Equal(1, d.torso.gravityScale);
		Assert.True(d.torso.transform.position.y < -7);
		Assert.Empty(EngineHost.Errors);
	}
}
