/*
 * Checks that story events reach Game Center and Unity Analytics through the game's gateway
 * components. The constructor builds a services object holding the loading screen and the three
 * gateways outside any scene. It also registers a minimal Level 1 whose ScoreManager is tied to
 * the exit and the FOREST_1 achievement. PassLevel plays that level and drives the results screen
 * by hand, so each pass runs through the ScoreManager to the Social and Analytics records that the
 * tests read back.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.UI;
using Xunit;

/// <summary>Job 12: story leaderboards, achievements and analytics through the game's gateways.</summary>
public class StoryServicesTests : GameTest {
	/// <summary>
	/// Held so that the board can be requested after the passes are posted.
	/// </summary>
	readonly GameCenterLeaderboardGateway board;

	public StoryServicesTests() {
		EngineHost.RegisterScenes("Start", "Level 1", "Map");
		// The boot scene's services live on across scenes.
		var services = new GameObject("Services");
		services.AddComponent<LoadingScreen>();
		board = services.AddComponent<GameCenterLeaderboardGateway>();
		services.AddComponent<GameCenterAchievementsGateway>();
		services.AddComponent<UnityAnalyticsGateway>();

		EngineHost.RegisterSceneBuilder("Level 1", () => {
			new GameObject("Ninja") { tag = "Player" };
			var exit = new GameObject("Exit").AddComponent<Exit>();
			var hole = new GameObject("Exit Hole");
			hole.SetActive(false);
			hole.transform.SetParent(exit.transform);
			exit.exitHole = hole.AddComponent<ExitHole>();

			var camera = new GameObject("Main Camera") { tag = "MainCamera" };
			camera.AddComponent<Camera>();
			var score = camera.AddComponent<ScoreManager>();
			score.exit = exit;
			// Reports to Social carry a _LIVE suffix, as the checks on FOREST_1_LIVE,
			// BOSS_SLAYER_LIVE and the others show.
			score.levelCompleteAchievement = "FOREST_1";

			var results = new GameObject("Exit Screen").AddComponent<ExitScreen>();
			results.animator = results.gameObject.AddComponent<Animator>();
			results.canvas = results.gameObject.AddComponent<Canvas>();
			results.targetTimeText = new GameObject("Target Time", typeof(Text)).GetComponent<Text>();
			results.targetScoreText = new GameObject("Target Score", typeof(Text)).GetComponent<Text>();
		});
	}

	/// <summary>Plays Level 1 for some seconds to its exit; the results screen's animation grants the score.</summary>
	float PassLevel(float seconds) {
		// Every call loads the level again, so each pass is a fresh run whose time follows the
		// given seconds.
		LoadingScreen.instance.Activate("Level 1");
		EngineHost.Step();
		EngineHost.Seconds(seconds);
		var results = Object.FindObjectOfType<ExitScreen>();
		// Both results-screen steps are called directly; the returned value is the ScoreManager's
		// clock once the score is granted.
		results.Activate();
		results.ActivateGrantScore();
		return Camera.main.GetComponent<ScoreManager>().CurrentTime;
	}

	[Fact]
	public void PassingALevelSignedInPutsItsTimeOnTheBoardFastestFirst() {
		// Set up in Game Center, not in code: the level's time board ranks low to high.
		Social.LowToHighBoards.Add("LEVEL_1_LIVE");
		// This first pass is made signed out and does not appear on the board.
		PassLevel(1);
		Social.SignInLocalUser("rival", "Rival");
		float rivalTime = PassLevel(3);
		Social.SignInLocalUser("me", "Me");
		// Me's 2-second pass beats the rival's 3; the later 4-second pass must not replace it, so
		// the board keeps each player's fastest time.
		float myTime = PassLevel(2);
		PassLevel(4);

		LeaderboardInfo shown = null;
		// Only two entries come back although four passes ran.
		board.RequestLeaderboard("Level 1", 10, info => shown = info);
		Assert.Equal(new[] { "Me", "rival" }, shown.Entries.Select(e => e.PlayerName));
		Assert.Equal(new[] { 1, 2 }, shown.Entries.Select(e => e.Rank));
		// Times are posted in hundredths: 2.00 seconds becomes 200.
		Assert.Equal(new[] { (long)(myTime * 100), (long)(rivalTime * 100) }, shown.Entries.Select(e => e.Time));
		Assert.Equal(1, shown.PlayerEntry.Rank);
		// Passing the level also reports FOREST_1 at full progress, 100.
		Assert.Equal(100, Social.Progress["FOREST_1_LIVE"]);
		// Every pass reaches analytics through the gateway; the first pass and the new highest level once.
		Assert.Equal(new[] { "Highest Passed Level", "Level Passed", "Level 1. level passed", "Level Passed", "Level Passed", "Level Passed" },
			Analytics.SentEvents.Select(e => e.Key));
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void AchievementEventsAndTheHundredthDeathReportToGameCenter() {
		// Signing in first lets achievement reports reach Social.
		Social.SignInLocalUser();
		EngineHost.Step();
		// An animation event on a boss names its achievement.
		new GameObject("Boss").AddComponent<AchievementEvent>().ReportAchievement("BOSS_SLAYER");
		Assert.Equal(100, Social.Progress["BOSS_SLAYER_LIVE"]);
		// Partial progress passes through unchanged, 40 here.
		AchievementGateway.ReportProgress("COLLECTOR", 40);
		Assert.Equal(40, Social.Progress["COLLECTOR_LIVE"]);

		// Ninety-nine deaths report nothing; only the hundredth reports RAMBO at 100.
		for (int i = 0; i < 99; i++) InfiniteDataManager.ReportDeath();
		Assert.False(Social.Progress.ContainsKey("RAMBO_LIVE"));
		InfiniteDataManager.ReportDeath();
		Assert.Equal(100, Social.Progress["RAMBO_LIVE"]);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void EndlessEventsReachAnalyticsWithThePlayTimeSoFar() {
		// Events carry the play time so far in whole seconds: 3.1 seconds is sent as 3, and after
		// 2 more, 5.1 is sent as 5.
		new GameObject("Game Time Counter").AddComponent<GameTimeCounter>();
		EngineHost.Seconds(3.1f);
		InfiniteDataManager.ReportPowerUpCollect("Bullet Time");
		EngineHost.Seconds(2);
		InfiniteDataManager.UnlockWorld("Forest");

		Assert.Equal(new[] { "Bullet Time collected", "Forest unlocked" }, Analytics.SentEvents.Select(e => e.Key));
		Assert.Equal(new object[] { 3, 5 }, Analytics.SentEvents.Select(e => e.Value["Game Time"]));
		Assert.Empty(EngineHost.Errors);
	}
}
