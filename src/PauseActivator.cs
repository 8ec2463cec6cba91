/*
 * Opens the in-game menu on Escape or when the application loses focus as a pause. This does not
 * happen while the tagged player's Ninja is dead.
 */
using UnityEngine;

public class PauseActivator : MonoBehaviour {
	public PauseButton pauseButton;
	private Ninja ninja;

	void Start () {
		ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape) && !ninja.Dead)pauseButton.ActivateInGameMenu();
	}
	
	void OnApplicationPause(bool paused){
		if(paused && !ninja.Dead)pauseButton.ActivateInGameMenu();
	}
}
