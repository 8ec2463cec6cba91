/*
 * Opens the in-game menu and hides itself, unless a loading screen is running; on Awake the menu
 * is unparented and placed at the origin. LevelFinished disables the collider and plays the
 * disappear animation.
 */
using UnityEngine;

public class PauseButton : MonoBehaviour
{
	public InGameMenu inGameMenu;
	public string pauseOnSound;
	public Animator animator;

	private void Awake ()
	{
		inGameMenu.transform.parent = null;
		inGameMenu.transform.position = Vector3.zero;
	}

	public void ActivateInGameMenu ()
	{
		if (LoadingScreen.Loading)
			return;
		SoundManager.PlaySound (pauseOnSound);
		inGameMenu.Activate ();
		ToggleActive (false);

	}

	public void ToggleActive (bool value)
	{
		gameObject.SetActive (value);
	}

	public void LevelFinished ()
	{
		GetComponent<Collider2D> ().enabled = false;
		animator.SetTrigger ("Disappear");
	}
}
