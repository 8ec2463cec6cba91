/*
 * Lazily created object that survives scene loads. On each load it records the current and
 * previous scene build indices and clears the checkpoint resetters. Its static flags are set from
 * ScoreManager and carry results across scenes.
 */
using UnityEngine;

public class PersistingManager : MonoBehaviour {
	private static PersistingManager instance = null;

	private int currentLevel;
	private int previousLevel;

	public static bool newHighestLevel;
	public static bool newStarScore;
	public static bool newLargeSpirit;

	void Awake () {
		// GetInstance relies on this Awake to make its new object persistent.
		DontDestroyOnLoad(gameObject);
	}

	public static PersistingManager GetInstance() {
		if(!instance) {
			GameObject newManager = new GameObject();
			newManager.name = "Persisting Manager";
			instance = newManager.AddComponent<PersistingManager>();
		}

		return instance;
	}

	void OnLevelWasLoaded () {
		// Shifts before overwriting: loading index 3 and then 5 leaves previous at 3 and current
		// at 5.
		previousLevel = currentLevel;
		currentLevel = Application.loadedLevel;

		ResetterForCheckpoint.ClearResetters();
	}

	public static int PreviousLevel {
		get {return GetInstance().previousLevel;}
	}

	public static int CurrentLevel {
		get {return GetInstance().currentLevel;}
	}
}
