/*
 * Drives endless runs through the EndlessRun helper and checks scoring, power-ups, the death
 * screen, continues, chasers and piece generation. Each test loads a world scene, often with a
 * callback that decorates every generated piece (a floor, power-up spawners, a trigger or a crate
 * spawner). It then advances the engine by frames or seconds and asserts on run state, saved data
 * and UI text. Advance moves the ninja into the next piece, and the sewer tests record each
 * entered piece's name to check the order of piece kinds. Most tests end by asserting that the
 * engine logged no errors.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class EndlessRunTests : GameTest {
	/// <summary>
	/// Gives each piece a floor box 1.5 units from its origin toward its end point and 0.7 lower,
	/// so a ninja that Advance places there has ground under it; an end at local (0, 4) normalizes
	/// to (0, 1), giving a floor at (0, 0.8).
	/// </summary>
	static void Floor(EndlessRun run, GameObject piece) {
		Vector3 at = piece.GetComponent<LevelPiece>().end.localPosition.normalized * 1.5f;
		EndlessRun.Box(Child(piece, "Floor", at.x, at.y - 0.7f), 2, false, 0.2f);
	}

	/// <summary>The ninja moves 1.5 into the next piece, onto its floor; the piece's name is kept.</summary>
	static void Advance(EndlessRun run, List<string> walked) {
		// NextPiece is read before the ninja moves, so the recorded name is the piece being
		// entered.
		LevelPiece next = run.generator.NextPiece;
		// Instantiated pieces carry the "(Clone)" suffix; stripping it lets later checks match
		// prefab names such as "Deep Pipe".
		walked.Add(next.name.Replace("(Clone)", ""));
		// Uses the same 1.5 offset along the piece's direction as Floor, so the ninja lands on
		// that piece's floor.
		run.ninja.transform.position = next.transform.position + (next.EndPosition - next.transform.position).normalized * 1.5f;
		EngineHost.Frames(5);
	}

	[Fact]
	public void TheSewerRunPlacesAllowedPiecesScoresKillsCombosAndMoneyAndTheWasteGivesChase() {
		// Every sewer piece gets a floor, so the generator's pieces can be walked with Advance.
		var run = EndlessRun.Load("Sewer", Floor);
		var waste = Object.FindObjectOfType<ChasingWaste>();
		float wasteStart = waste.transform.position.y;
		// Half a second with no attack: the waste must not have moved yet, and three pieces are
		// already placed.
		EngineHost.Seconds(0.5f);
		Assert.Equal(wasteStart, waste.transform.position.y);
		Assert.Equal(3, run.generator.GeneratedPieceCount);

		run.ninja.transform.position = new Vector3(0, 2);
		run.Tap(run.NearestEnemy());
		Assert.Equal(1, run.score.CurrentCombo);
		// The ninja is moved up into the next piece and given a second there before the next tap;
		// the second kill raises score, kills and combo to 2 each.
		run.ninja.transform.position = run.generator.NextPiece.transform.position + new Vector3(3, 3);
		EngineHost.Seconds(1);
		run.Tap(run.NearestEnemy());
		Assert.Equal(new[] { 2, 2, 2 }, new[] { run.score.Score, run.score.Kills, run.score.CurrentCombo });
		// Money and the on-screen texts must agree after the two kills.
		Assert.Equal(56, InfiniteDataManager.GetMoneyAmount());
		Assert.Equal(new[] { "2", "56" }, new[] { run.scoreText.text, run.moneyText.text });
		// After the kills the waste has climbed more than 3 above where it waited.
		Assert.True(waste.transform.position.y > wasteStart + 3);

		var walked = new List<string>();
		// Entering the next piece leaves the combo at 1 after the two-kill streak.
		Advance(run, walked);
		Assert.Equal(1, run.score.CurrentCombo);
		// Thirteen pieces are walked in all; at the base world level, no "Deep" piece may appear.
		for (int i = 0; i < 12; i++) Advance(run, walked);
		Assert.DoesNotContain(walked, name => name.StartsWith("Deep"));
		// Each walked name becomes S (Start), E (End) or M (anything else), giving one letter per
		// piece.
		string kinds = string.Concat(walked.Select(name => name.Contains("Start") ? "S" : name.Contains("End") ? "E" : "M"));
		// For 13 pieces, "MMESMMESMMESM" fits: some leading middles, an End, full
		// Start-Middle-Middle-End groups, and a trailing partial group.
		Assert.Matches("^M*E(SMME)+(SM{0,2})?$", kinds); // batches of batchLength 4
		// Vertical and Pipe pieces count as V and all others as H.
		string directions = string.Concat(walked.Select(name => name.Contains("Vertical") || name.Contains("Pipe") ? "V" : "H"));
		for (int i = 1; i < walked.Count; i++)
			Assert.Equal(kinds[i] == 'S', directions[i] != directions[i - 1]);
		// After 13 advances only four pieces are still found, so passed pieces do not pile up.
		Assert.Equal(4, Object.FindObjectsOfType<LevelPiece>().Length);
		Assert.Empty(EngineHost.Errors);
	}

	/// <summary>
	/// Puts a power-up spawner at a local offset in the piece, pooling the given collectable, with
	/// a spawn distance of 2.
	/// </summary>
	static void PowerUpSpawner(GameObject piece, GameObject collectable, float x, float y) {
		var spawner = Child(piece, collectable.name + " Spawner", x, y).AddComponent<PowerUpSpawner>();
		spawner.poolPrefab = collectable.transform;
		spawner.distanceForSpawn = 2;
	}

	[Fact]
	public void ACollectedScoreDoublerDoublesTheScoreWhileItsMeterRunsAndThenEnds() {
		// Each piece gets a doubler spawner 1.5 right of its origin, and half a second is enough
		// for the ninja to have it.
		var run = EndlessRun.Load("Forest", (r, piece) =>
			PowerUpSpawner(piece, EndlessRun.Collectable<ScoreDoublerCollectable>("Score Doubler Collectable"), 1.5f, 0));
		EngineHost.Seconds(0.5f);
		var meter = run.meters["Score Doubler"];
		Assert.True(ScoreDoubler.DoublingOn);
		Assert.True(meter.animator.GetBool("Visible"));

		// One kill scores 2 while doubling is on, and the meter has drained partway but not fully.
		run.Tap(run.NearestEnemy(), 1);
		Assert.Equal(2, run.score.Score);
		Assert.Equal("2", run.scoreText.text);
		Assert.InRange(meter.meterImage.fillAmount, 0.2f, 0.9f);

		// Two more seconds run the meter out: doubling turns off and the meter hides.
		EngineHost.Seconds(2);
		Assert.False(ScoreDoubler.DoublingOn);
		Assert.False(meter.animator.GetBool("Visible"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void BulletTimeFromItsTriggerSlowsTimeOnAnAttackAndGivesNormalTimeBackWhenItEnds() {
		// Each piece gets a one-unit trigger box 2 left of its origin.
		var run = EndlessRun.Load("Forest", (r, piece) => {
			var trigger = Child(piece, "Bullet Time Trigger", -2, 0);
			EndlessRun.Box(trigger, 1);
			trigger.AddComponent<BulletTimeTrigger>();
		});
		// The ninja stands on the trigger for three frames, then moves away; the meter shows, but
		// time scale stays 1 until an attack.
		run.ninja.transform.position = new Vector3(-2, 0);
		EngineHost.Frames(3);
		run.ninja.transform.position = Vector3.zero;
		EngineHost.Seconds(1);
		Assert.True(run.meters["Bullet Time"].animator.GetBool("Visible"));
		Assert.Equal(1, Time.timeScale);

		run.Tap(run.NearestEnemy(), 0);
		float slowest = 1;
		// Sixty single steps record the lowest time scale reached after the attack.
		for (int i = 0; i < 60; i++) {
			EngineHost.Step();
			slowest = Mathf.Min(slowest, Time.timeScale);
		}
		Assert.InRange(slowest, 0.29f, 0.6f);
		Assert.Equal(1, run.score.Score);

		// After the meter runs out, both the time scale and the fixed step (Unity's default 0.02)
		// are back to normal.
		EngineHost.Seconds(4);
		Assert.Equal(new[] { 1f, 0.02f }, new[] { Time.timeScale, Time.fixedDeltaTime });
		Assert.False(run.meters["Bullet Time"].animator.GetBool("Visible"));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void SpiritShoesSpiritMagnetAndGuardianWingsActWhileCollectedAndEnd() {
		// Each piece gets the three spawners right of, left of and above its origin, so all are
		// collected within half a second.
		var run = EndlessRun.Load("Forest", (r, piece) => {
			PowerUpSpawner(piece, EndlessRun.Collectable<SpiritShoesCollectable>("Spirit Shoes Collectable"), 1.5f, 0);
			PowerUpSpawner(piece, EndlessRun.Collectable<SpiritMagnetCollectable>("Spirit Magnet Collectable"), -1.5f, 0);
			PowerUpSpawner(piece, EndlessRun.Collectable<GuardianWingsCollectable>("Guardian Wings Collectable"), 0, 1.5f);
		});
		EngineHost.Seconds(0.5f);
		var mover = run.ninja.GetComponent<Mover>();
		// While the shoes act the walk speed is 8; it drops back to 4 once they end, and the
		// magnet multiplier goes from 3 back to 1.
		Assert.Equal(8, mover.walkMaxSpeed);
		Assert.Equal(3, SpiritMagnet.MagnetMultiplier);

		var body = run.ninja.GetComponent<Rigidbody2D>();
		// With gravity on and an upward start of 3, the wings must turn active and keep the fall
		// speed within -3.5 to -0.5 after 1.2 seconds.
		body.gravityScale = 1;
		body.velocity = new Vector2(0, 3);
		EngineHost.Seconds(1.2f);
		Assert.True(run.powerUps["Guardian Wings"].GetComponent<Animator>().GetBool("Active"));
		Assert.InRange(body.velocity.y, -3.5f, -0.5f);
		Assert.True(new[] { "Spirit Shoes", "Spirit Magnet", "Guardian Wings" }.All(name => run.meters[name].animator.GetBool("Visible")));

		// Two more seconds end all three power-ups, and no meter stays visible.
		EngineHost.Seconds(2);
		Assert.Equal(4, mover.walkMaxSpeed);
		Assert.Equal(1, SpiritMagnet.MagnetMultiplier);
		Assert.False(run.powerUps["Guardian Wings"].GetComponent<Animator>().GetBool("Active"));
		Assert.DoesNotContain(run.meters.Values, meter => meter.animator.GetBool("Visible"));
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(0, true)]
	[InlineData(5, false)]
	public void DeathShowsTheScoreKeepsTheBestScoreTurnsKillsIntoALuckySummonAndGoesBackToTheMenu(int savedBest, bool newBest) {
		// Case (0, true): the run's score of 1 becomes the new best; case (5, false): 5 stays the
		// best and appears as the old high score.
		InfiniteDataManager.RegisterScore("Forest", savedBest);
		// After this run's single kill, the stored kills read 500 and one lucky summon is granted.
		InfiniteDataManager.ReportKills("Forest", 499, 500);
		var run = EndlessRun.Load("Forest");
		run.Tap(run.NearestEnemy());
		run.Die();
		Assert.True(run.ninja.Dead);
		// At 2.5 seconds the continue part is still hidden; a second later the death score shows.
		EngineHost.Seconds(2.5f);
		Assert.False(run.deathScreen.continueHideParent.activeSelf);
		EngineHost.Seconds(1);
		Assert.Equal("1", run.deathScoreText.text);

		// Leaving the continue screen brings up the results, with high-score state, kills, summons
		// and the shrine button.
		run.deathScreen.ExitContinueScreen();
		EngineHost.Frames(2);
		Assert.Equal("1", run.resultScoreText.text);
		Assert.Equal(newBest, run.newHighScore.activeSelf);
		Assert.Equal(!newBest, run.noHighScore.activeSelf);
		Assert.Equal(System.Math.Max(savedBest, 1), InfiniteDataManager.GetHighScore("Forest"));
		if (!newBest) Assert.Equal("5", run.oldHighScoreText.text);
		Assert.Equal(500, InfiniteDataManager.GetKills("Forest"));
		Assert.Equal(1, InfiniteDataManager.GetLuckySummons("Forest"));
		Assert.True(run.shrineButton.activeSelf);

		run.deathScreen.BackToMainMenu();
		EngineHost.Frames(1);
		Assert.Equal("Main Menu", Application.loadedLevelName);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ContinuingWithMoneySpendsTheCurrentCostAndTheNextOfferShowsTheRaisedCost() {
		// From 300 money, the first continue costs 100 and leaves 200; the next offer is 250,
		// which 200 cannot pay, so the second pay click leaves the ninja dead and the money
		// unchanged.
		InfiniteDataManager.SetMoneyAmount(300);
		var run = EndlessRun.Load("Forest");
		run.Die();
		EngineHost.Seconds(3.5f);
		// The pay button is enabled by hand before the cost text is read and the button is
		// clicked.
		run.payButton.Enable();
		Assert.Equal("100", run.costText.text);

		run.payButton.button.onClick.Invoke();
		Assert.False(run.ninja.Dead);
		Assert.Equal(200, InfiniteDataManager.GetMoneyAmount());
		EngineHost.Seconds(3.5f);
		Assert.Equal("250", run.costText.text);
		Assert.Equal("200", run.moneyText.text);

		run.Die();
		EngineHost.Seconds(3.5f);
		run.payButton.Enable();
		Assert.Equal("250", run.costText.text);
		run.payButton.button.onClick.Invoke();
		Assert.True(run.ninja.Dead);
		Assert.Equal(200, InfiniteDataManager.GetMoneyAmount());
		Assert.Empty(EngineHost.Errors);
	}

	[Theory]
	[InlineData(false, ShowResult.Finished)]
	[InlineData(true, ShowResult.Failed)]
	[InlineData(true, ShowResult.Finished)]
	public void TheAdContinuesTheRunOnlyWhenAnAdFinished(bool ready, ShowResult result) {
		// Only when an ad is made ready does the ad button become interactable; the run continues
		// only for a ready ad that finished, so of the three cases only (true, Finished) leaves
		// the ninja alive.
		if (ready) Advertisement.MakeReady("rewardedVideo", result);
		var run = EndlessRun.Load("Forest");
		run.Die();
		EngineHost.Seconds(3.5f);
		Assert.Equal(ready, run.adButton.button.interactable);
		if (ready) run.adButton.button.onClick.Invoke();
		Assert.Equal(result != ShowResult.Finished || !ready, run.ninja.Dead);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void TheSawWaitsForTheFirstAttackAndThenChases() {
		var run = EndlessRun.Load("Forest");
		// The chaser must stay put for a full second and start climbing only once the first attack
		// lands.
		float start = run.chaser.transform.position.y;
		EngineHost.Seconds(1);
		Assert.Equal(start, run.chaser.transform.position.y);
		run.Tap(run.NearestEnemy(), 1);
		Assert.True(run.chaser.transform.position.y > start + 1);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AWorldUpgradedToLevelThreePlacesItsDeeperPiecesAndScoresThreeAKill() {
		// Two upgrades take the sewer to level three, where Deep Pipe and Deep Tunnel pieces may
		// appear.
		InfiniteDataManager.UpgradeWorld("Sewer");
		InfiniteDataManager.UpgradeWorld("Sewer");
		GameObject crate = null;
		var run = EndlessRun.Load("Sewer", (r, piece) => {
			// One crate prefab, made poolable, is shared by every piece's spawner.
			if (!crate) crate = EngineHost.Prefab("Crate").AddComponent<Poolable>().gameObject;
			// Each piece gets an odds spawner 5 right and 1 up from its origin, with odds 1.
			var odds = Child(piece, "Crate Spawner", 5, 1).AddComponent<OddsSpawner>();
			(odds.poolPrefab, odds.odds) = (crate.transform, 1);
		});
		var walked = new List<string>();
		// Fifty advances give the generator enough pieces for both deep kinds to show up.
		for (int i = 0; i < 50; i++) Advance(run, walked);
		Assert.Contains("Deep Pipe", walked);
		Assert.Contains("Deep Tunnel", walked);
		// A piece's odds spawner whose crate has no odds of its own spawns it at the spawner's odds.
		Assert.Contains(Object.FindObjectsOfType<Poolable>(), p => p.name.StartsWith("Crate") && !p.ReadyForPull);
		EngineHost.Seconds(1);
		// At level three, a single kill scores 3.
		run.Tap(run.NearestEnemy());
		Assert.Equal(3, run.score.Score);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void ARunAfterADeathWithoutContinueSpawnsEnemiesAgain() {
		// No AppStart runs between the two loads, so this checks that dying and going to the menu
		// on its own path leaves enemies able to spawn.
		var run = EndlessRun.Load("Forest");
		run.Die();
		EngineHost.Seconds(3.5f);
		run.deathScreen.ExitContinueScreen();
		run.deathScreen.BackToMainMenu();
		EngineHost.Frames(2);
		run = EndlessRun.Load("Forest");
		Assert.NotNull(run.NearestEnemy());
	}
}
