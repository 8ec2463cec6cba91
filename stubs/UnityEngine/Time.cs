// Stand-in for Unity's UnityEngine.Time: moved on by EngineHost's frames.
namespace UnityEngine {
	public static class Time {
		public static float time => EngineHost.inFixedStep ? EngineHost.fixedTime : EngineHost.time;
		public static float deltaTime => EngineHost.inFixedStep ? EngineHost.fixedDeltaTime : EngineHost.deltaTime;
		public static float unscaledDeltaTime => EngineHost.unscaledDeltaTime;
		public static float realtimeSinceStartup => EngineHost.unscaledTime;
		public static float timeSinceLevelLoad => EngineHost.time - EngineHost.levelLoadTime;
		public static int frameCount => EngineHost.frameCount;
		public static float fixedDeltaTime { get { return EngineHost.fixedDeltaTime; } set { EngineHost.fixedDeltaTime = value; } }
		public static float timeScale {
			get { return EngineHost.timeScale; }
			set {
				if (value < 0 || value > 100) Debug.LogError("Time.timeScale is out of range. Needs to be between 0 and 100.");
				else EngineHost.timeScale = value;
			}
		}
	}
}
