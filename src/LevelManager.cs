/*
 * Lazily created singleton that survives scene loads and keeps, in memory only, the highest level
 * passed. The value starts at -1, and PassLevel only ever raises it.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	private static LevelManager instance = null;

	private int highestLevel = -1;

	private static LevelManager manager {
		get {
			if(instance) {
				return instance;
			}
			
			// The first access creates a host object and marks it persistent.
			var newManager = new GameObject();
			instance = newManager.AddComponent<LevelManager>();
			DontDestroyOnLoad(newManager);
			return instance;
		}
	}

	public static void PassLevel(int level) {
		if(level > manager.highestLevel)
			manager.highestLevel = level;
	}

	public static int HighestLevel {
		get {return manager.highestLevel;}
	}
}
