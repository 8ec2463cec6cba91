/*
 * Once a signal activates it, the object records the current level name and survives the next
 * scene load. On that load it plays the stop-all and song sound events if the same level was
 * loaded again, then destroys itself either way.
 */
using UnityEngine;

public class CoreFirstFormSongHack : MonoBehaviour {
	
	public string stopAllEventName;
	public string songEventName;
	
	private static CoreFirstFormSongHack instance;

	string levelName;
	
	[Signal]
	void Activate () {
		levelName = Application.loadedLevelName;
		DontDestroyOnLoad (gameObject);
		activated = true;
	}

	bool activated;
	
	/// <summary>
	/// Before activation, level loads are ignored and the object stays.
	/// </summary>
	void OnLevelWasLoaded () {
		if (!activated)
			return;
		if (Application.loadedLevelName == levelName) {
			SoundManager.PlaySound (stopAllEventName);
			SoundManager.PlaySound (songEventName);
		}
		Destroy (gameObject);
	}
}
