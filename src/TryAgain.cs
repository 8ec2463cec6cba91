/*
 * Reloads the current scene directly when clicked, without the loading screen.
 */
using UnityEngine;

public class TryAgain : MonoBehaviour {
	
	void OnMouseDown () {
		Application.LoadLevel(Application.loadedLevel);
	}
}
