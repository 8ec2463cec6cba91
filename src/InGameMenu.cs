/*
 * Pause menu. Activate disables input, pauses time and shows the menu; the play button, or Escape
 * while the buttons show, reveals the countdown, and ResumeGame undoes the pause. Level actions
 * first reset the time scale and freeze the ninja, then hand off to the loading screen or the game
 * manager. The sound and music toggles flip both the sound manager and the saved setting, then
 * refresh the button sprites.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameMenu : MonoBehaviour
{
	public InputManager inputManager;
	public PauseButton pauseButton;
	public Sprite soundsOnSprite;
	public Sprite soundsMuteSprite;
	public Sprite musicOnSprite;
	public Sprite musicMuteSprite;
	public Image soundButton;
	public Image musicButton;
	private Ninja ninja;

	public Text clearDataText;

	public GameObject countdown;
	public GameObject buttons;

	void Awake ()
	{
		transform.parent = null;
		ninja = GameObject.FindGameObjectWithTag ("Player").GetComponent<Ninja> ();
		RefreshButtons ();
	}

	void Update ()
	{
		if (Input.GetKeyDown (KeyCode.Escape) && buttons.activeSelf) {
			PressPlayButton ();	
		}
	}

	private void RefreshButtons ()
	{
		soundButton.overrideSprite = SoundManager.SoundEffectsMuted ? soundsMuteSprite : soundsOnSprite;
		musicButton.overrideSprite = SoundManager.MusicMuted ? musicMuteSprite : musicOnSprite;	
	}
	
	public void Activate ()
	{
		inputManager.InputOff ();
		TimeManager.Pause ();
		gameObject.SetActive (true);

		if (clearDataText)
			clearDataText.text = "Clear Data";
	}


	private void ResetForLevelChange ()
	{
		// Restores normal time, stops the ninja, removes its gravity and enables god mode, so that
		// it cannot fall or die while the next scene loads.
		Time.timeScale = 1;
		ninja.StopMoving ();
		ninja.GetComponent<Rigidbody2D> ().gravityScale = 0;
		ninja.godMode = true;
	}

	public void PressPlayButton ()
	{
		countdown.transform.localScale = Vector3.one;
		countdown.SetActive (true);
		buttons.SetActive (false);
	}

	public void ResumeGame ()
	{
		TimeManager.UnPause ();
		pauseButton.ToggleActive (true);
		inputManager.InputOn ();
		countdown.SetActive (false);
		buttons.SetActive (true);
		gameObject.SetActive (false);
	}

	public void SkipLevel ()
	{	
		DataManager.LevelPassed (Application.loadedLevel);
		ResetForLevelChange ();
		LoadingScreen.instance.Activate (Application.loadedLevel + 1);
	}

	public void ReturnToMap ()
	{
		ResetForLevelChange ();
		LoadingScreen.instance.ActivateToMap ();
	}

	public void PreviousLevel ()
	{
		Time.timeScale = 1;
		int previousLevel = Application.loadedLevel - 1;
		// Wraps from the first scene to the last; for example, with loaded index 0 and 5 scenes,
		// it loads scene 4.
		if (previousLevel < 0) {
			previousLevel = Application.levelCount - 1;
		}
		Application.LoadLevel (previousLevel);
	}

	public void ToggleSounds ()
	{
		SoundManager.ToggleSounds ();
		InfiniteDataManager.ToggleSFXMute ();
		RefreshButtons ();
	}

	public void ToggleMusic ()
	{
		SoundManager.ToggleMusic ();
		InfiniteDataManager.ToggleMusicMute ();
		RefreshButtons ();
	}
	
	public void ClearData ()
	{
		// Takes two presses: the first changes the label to Confirm and the second deletes all
		// PlayerPrefs. After that the button does nothing until Activate resets the label.
		if (clearDataText.text == "Cleared")
			return;

		if (clearDataText.text != "Confirm") {
			clearDataText.text = "Confirm";
			return;
		}

		PlayerPrefs.DeleteAll ();
		clearDataText.text = "Cleared";
	}

	public void RestartLevel ()
	{
		ResetForLevelChange ();
		Manager.GameManager.FastRestart (true);
	}
}
