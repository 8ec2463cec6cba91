// The start: does the engine's part for the boot scene. It registers the build's scenes, makes the boot
// scene's objects (StartScene with LoadingScreen), runs frames until the first scene change and prints
// which scene was loaded, and from what saved progress. PlayerPrefs live in the file that
// PLAYERPREFS_FILE names (see README).
using System;
using System.Linq;
using UnityEngine;

public static class Program {
	/// <summary>The build settings: the boot scene, the story levels by build index, then the other scenes the code names.</summary>
	static readonly string[] Scenes = new[] { "Start" }
		.Concat(Enumerable.Range(1, 24).Select(i => "Level " + i))
		.Concat(new[] { "Map", "Main Menu", "Tutorial", "Forest", "Sewer", "Halloween", "Forest Challenge", "Sewer Challenge", "Level Selection" }).ToArray();

	public static int Main() {
		EngineHost.RegisterScenes(Scenes);
		Console.WriteLine("Saved progress in " + PlayerPrefs.FilePath + ": highest passed level " + DataManager.GetHighestPassedLevel());

		var boot = new GameObject("Start Scene");
		boot.AddComponent<LoadingScreen>();
		boot.AddComponent<StartScene>();

		string loaded = null;
		EngineHost.SceneLoaded += name => loaded = name;
		for (int frame = 0; frame < 600 && loaded == null; frame++) EngineHost.Step();
		if (loaded == null) {
			Console.WriteLine("No scene was loaded.");
			return 1;
		}
		Console.WriteLine("Loaded scene " + Application.loadedLevel + " \"" + loaded + "\" after " + Time.frameCount + " frame(s).");
		return 0;
	}
}
