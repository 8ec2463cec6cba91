/*
 * Passes countdown numbers to the text and forwards the resume request to the in-game menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseCountdownEvents : MonoBehaviour {

    public Text text;
    public InGameMenu inGameMenu;

    public void Countdown(int countdownValue)
    {
        text.text = countdownValue.ToString();
    }

    public void ResumeGame()
    {
        inGameMenu.ResumeGame();
    }
}
