/*
 * Checks that starting the game returns 0, finishes loading, and opens the scene that the saved
 * highest passed level calls for.
 */
using UnityEngine;
using Xunit;

public class BootTests : GameTest {
	[Theory]
	[InlineData(-1, "Level 1")]
	[InlineData(2, "Level 3")]
	[InlineData(3, "Map")]
	public void TheStartLoadsTheSceneThatSavedProgressCallsFor(int highestPassed, string expected) {
		// With -1 nothing is saved, so the start is expected to fall back to Level 1.
		if (highestPassed >= 0) DataManager.SetHighestLevel(highestPassed);

		Assert.Equal(0, Program.Main());

		Assert.Equal(expected, Application.loadedLevelName);
		Assert.False(LoadingScreen.Loading);
	}
}
