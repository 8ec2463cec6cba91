using System;
using System.IO;
using System.Reflection;
using SmartLocalization;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Analytics;
using UnityEngine.Purchasing;
using Xunit;

// The engine stand-in is one static world, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts as the app does: a fresh engine, the game's statics as a start leaves them,
/// services as a new player finds them (nobody signed in, no ad ready, an unpaid store), and its own
/// PlayerPrefs file and language folder.</summary>
public abstract class GameTest : IDisposable {
	readonly string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	protected GameTest() {
		Directory.CreateDirectory(folder);
		PlayerPrefs.FilePath = Path.Combine(folder, "PlayerPrefs.txt");
		LanguageManager.LanguageFolder = Path.Combine(folder, "Localization");
		AppStart();
		Social.Reset();
		Advertisement.Reset();
		UnityPurchasing.storePays = false;
		Analytics.SentEvents.Clear();
	}

	/// <summary>The app starts (again): a fresh engine, and the game's statics as a start leaves them, since they
	/// outlive scenes and another run may have left them set.</summary>
	protected static void AppStart() {
		EngineHost.Reset();
		Spawner.UnlockSpawning();
		typeof(LevelSong).GetField("restartWithDeath", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		typeof(SoundManager).GetField("soundMuted", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, false);
		(SoundManager.locked, Song.mute) = (false, false);
	}

	/// <summary>A child object at a local position.</summary>
	public static GameObject Child(GameObject parent, string name, float x = 0, float y = 0) {
		var go = new GameObject(name);
		go.transform.SetParent(parent.transform, false);
		go.transform.localPosition = new Vector3(x, y, 0);
		return go;
	}

	/// <summary>The karma text a story ninja carries over its head, counting the spirits it receives.</summary>
	public static NinjaKarmaText KarmaTextOver(Ninja ninja) {
		GameObject go = Child(ninja.gameObject, "Karma Text", 0, 1);
		go.AddComponent<TextMesh>();
		go.AddComponent<MeshRenderer>();
		var karma = go.AddComponent<NinjaKarmaText>();
		karma.ninja = ninja;
		karma.glowAnimator = go.AddComponent<Animator>();
		return karma;
	}

	/// <summary>Writes the language files Language.code.txt ("code: key=value|key=value") for this test.</summary>
	protected static void LanguageFiles(params string[] languages) {
		Directory.CreateDirectory(LanguageManager.LanguageFolder);
		foreach (string language in languages) {
			int colon = language.IndexOf(": ");
			File.WriteAllLines(Path.Combine(LanguageManager.LanguageFolder, "Language." + language.Substring(0, colon) + ".txt"), language.Substring(colon + 2).Split('|'));
		}
	}

	public void Dispose() {
		EngineHost.Reset();
		Directory.Delete(folder, true);
	}
}
