/*
 * Panel listing a sequence's levels. Awake collects one SequenceLevelStarter from each level info
 * and hides the panel. Activate fills those buttons in order from the sequence's levels, marks the
 * next playable level and schedules the exit button. Hide turns off the level infos, panel, exit
 * button, text canvas and the starters' sprites.
 */
using UnityEngine;
using System.Collections.Generic;

public class SequenceScreen : MonoBehaviour 
{
	public float exitButtonDelay = 0.5f;

	public Canvas textCanvas;
	public float shirkenGroupXOffset, shurikenXOffset, shurikenYOffset, timeTextYOffset, timeTextXOffset;
	public Transform whiteShuriken, levelNameUIText, timeUIText;

	public GameObject[] levelInfos;

	private List<SequenceLevelStarter> levelButtons;

	public SequenceScreenExitButton exitButton;

	private void Awake () 
	{
		levelButtons = new List<SequenceLevelStarter>();
		gameObject.SetActive(false);

		foreach (GameObject levelInfo in levelInfos)
		{
			foreach (Transform child in levelInfo.transform)
			{
				SequenceLevelStarter starter = child.GetComponent<SequenceLevelStarter>();
				if (starter)
				{
					levelButtons.Add(starter);
					// At most one starter is kept per level info, the first child that has one.
					break;
				}
			}
		}
	}

	public void Activate(LegacySequence sequence)
	{
		gameObject.SetActive(true);
		textCanvas.gameObject.SetActive(true);
		// Every text canvas child starts hidden each time the screen opens.
		foreach (Transform t in textCanvas.transform)
		{
			t.gameObject.SetActive(false);
		}

		// The exit button appears after exitButtonDelay seconds, 0.5 by default.
		Invoke ("ActivateExitButton", exitButtonDelay);

		exitButton.SetExitPlace(sequence.shadowBugPosition);

		// Buttons match levels by index, so levelButtons needs at least LevelCount entries.
		for (int i = 0; i < sequence.LevelCount; ++i)
		{
			SequenceLevelStarter levelStarter = levelButtons[i];
			Level level = sequence.levels[i];
			levelStarter.Setup(level.name, level.sprite, level.levelNumber, level.sceneName);

			int highestPassedLevel = DataManager.GetHighestPassedLevel();

			// The first locked level gets its button and name shown as the next playable one; with
			// nothing passed (-1) that is level 1.
			if (level.levelNumber == Mathf.Max(highestPassedLevel, 0) + 1) levelStarter.ActivateAsNext();
		}
	}

	private void ActivateExitButton()
	{
		exitButton.gameObject.SetActive(true);
	}

	public void Hide()
	{
		foreach (GameObject levelInfo in levelInfos)
		{
			levelInfo.SetActive(false);
		}
		gameObject.SetActive(false);
		exitButton.gameObject.SetActive(false);
		textCanvas.gameObject.SetActive(false);

		foreach (SequenceLevelStarter starter in levelButtons)
		{
			starter.HideSprite();
		}
	}
}
