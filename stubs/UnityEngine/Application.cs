// Stand-in for Unity's UnityEngine.Application and UnityEngine.SceneManagement: scene loading by build
// index or name (done by EngineHost at the end of the frame), platform, language, and OpenURL (kept and
// printed, nothing opened).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum SystemLanguage {
		Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
		Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
		Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
		Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown
	}

	public static class Application {
		/// <summary>The URLs that OpenURL was asked to open.</summary>
		public static readonly List<string> OpenedURLs = new List<string>();
		/// <summary>
		/// Settable here for tests; in Unity platform and systemLanguage are read-only.
		/// </summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static bool isPlaying => true;

		public static int loadedLevel => EngineHost.loadedLevel;
		public static string loadedLevelName => EngineHost.SceneName(EngineHost.loadedLevel);
		public static int levelCount => EngineHost.SceneCount;

		public static void LoadLevel(int index) { EngineHost.RequestLoad(index); }
		public static void LoadLevel(string name) { EngineHost.RequestLoad(IndexOf(name)); }
		public static AsyncOperation LoadLevelAsync(int index) => EngineHost.RequestLoad(index);
		public static AsyncOperation LoadLevelAsync(string name) => LoadLevelAsync(IndexOf(name));

		static int IndexOf(string name) {
			int index = EngineHost.SceneIndex(name);
			if (index < 0) Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
			return index;
		}

		public static void OpenURL(string url) {
			OpenedURLs.Add(url);
			Console.WriteLine("OpenURL: " + url);
		}

		/// <summary>
		/// Does nothing here; a Unity player shuts down when this is called.
		/// </summary>
		public static void Quit() { }

		internal static void Reset() { OpenedURLs.Clear(); platform = RuntimePlatform.LinuxPlayer; systemLanguage = SystemLanguage.English; }
	}

	/// <summary>A scene load in progress; done once the scene has loaded.</summary>
	public class AsyncOperation : YieldInstruction {
		public bool isDone { get; internal set; }
		/// <summary>
		/// Jumps from 0 to 1 when the load completes; Unity reports values in between while the
		/// scene loads.
		/// </summary>
		public float progress => isDone ? 1 : 0;
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public int buildIndex { get; internal set; }
		public string name => EngineHost.SceneName(buildIndex);
	}

	public static class SceneManager {
		public static Scene GetActiveScene() => new Scene { buildIndex = EngineHost.loadedLevel };
		public static void LoadScene(int sceneBuildIndex) { Application.LoadLevel(sceneBuildIndex); }
		public static void LoadScene(string sceneName) { Application.LoadLevel(sceneName); }
	}
}
