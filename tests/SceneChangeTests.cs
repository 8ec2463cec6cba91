/*
 * Drives the loading screen through three scene loads, by build index, to the map and by scene
 * name, stepping the engine once after each. It checks that each load finishes, that objects of
 * the old scene are destroyed, and that the level, persisting and translation managers keep their
 * values across the loads.
 */
using UnityEngine;
using Xunit;

public class SceneChangeTests : GameTest {
	[Fact]
	public void LoadingScreenLoadsByIndexNameAndMapWhileTheManagersLiveOn() {
		EngineHost.RegisterScenes("Start", "Level 1", "Level 2", "Map");
		new GameObject("Loading Screen").AddComponent<LoadingScreen>();
		var sceneObject = new GameObject("Start scene object");
		LevelManager.PassLevel(1);
		PersistingManager.GetInstance();
		Assert.True(TranslationManager.Instance);

		LoadingScreen.instance.Activate(2);
		Assert.True(LoadingScreen.Loading);
		EngineHost.Step();

		Assert.False(LoadingScreen.Loading);
		Assert.Equal("Level 2", Application.loadedLevelName);
		Assert.False(sceneObject);
		Assert.Equal(2, PersistingManager.CurrentLevel);

		LoadingScreen.instance.ActivateToMap();
		EngineHost.Step();
		Assert.Equal("Map", Application.loadedLevelName);
		Assert.Equal(2, PersistingManager.PreviousLevel);

		LoadingScreen.instance.Activate("Level 1");
		EngineHost.Step();
		Assert.Equal(1, Application.loadedLevel);
		Assert.Equal(1, LevelManager.HighestLevel);
		Assert.True(TranslationManager.HasInstance);
		Assert.Empty(EngineHost.Errors);
	}
}
