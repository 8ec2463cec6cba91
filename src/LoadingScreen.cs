using UnityEngine;

/// <summary>
/// Stays across scenes and loads them by build index or by name; Loading holds from the request
/// until the new scene has loaded.
/// </summary>
public class LoadingScreen : MonoBehaviour {
	public static LoadingScreen instance;

	static string mapLevelName = "Map";

	public static bool Loading { get; private set; }

	void Awake() {
		// One loading screen lives across scenes; a scene's own copy steps aside for it.
		if (instance && instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void Activate(int level) {
		Loading = true;
		Application.LoadLevel(level);
	}

	public void Activate(string level) {
		Loading = true;
		Application.LoadLevel(level);
	}

	public void ActivateToMap() {
		Activate(mapLevelName);
	}

	void OnLevelWasLoaded(int level) {
		Loading = false;
	}
}
