/*
 * Map button for one level. Setup fills in the name, sprite, stars, best time and lock state from
 * DataManager, and Activate disables map input and loads the level through the loading screen. A
 * highlight is taken from the pool on the first HighLight call and reused until DetatchHighlight
 * clears it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SequenceLevelStarter : MapButton
{
	public string soundEvent = "Map/Start";
	private int level;
	public SpriteRenderer sprite;
	public Pooler highLightPooler;
	public LoadingScreen loadingScreen;
	public System.Collections.Generic.List<Transform> whiteShurikens;
	public Text levelName;
	public Text timeText;
	public GameObject lockOverlay;
	public LeaderboardActivator leaderBoardActivator;
	
	private LevelImageHighlight levelImageHighLight;
	
	public override void Activate ()
	{
		Camera.main.GetComponent<MapInputManager>().enabled = false;
		loadingScreen.Activate (level);
		SoundManager.PlaySound(soundEvent);
	}

	public void HighLight()
	{
		if (!levelImageHighLight)
		{
			levelImageHighLight = highLightPooler.SpawnFromPool().GetComponent<LevelImageHighlight>();
			levelImageHighLight.levelStarter = this;
		}

		levelImageHighLight.FadeIn();
	}

	public void FadeOutHighLight()
	{
		// Needs HighLight to have run first, since the highlight is only created there.
		levelImageHighLight.FadeOut();
	}

	public void ActivateAsNext()
	{
		levelName.gameObject.SetActive(true);
		GetComponent<Collider>().enabled = true;
		lockOverlay.SetActive(false);
	}

	public void Setup(string name, SpriteRenderer newSprite, int levelNumber, string sceneName)
	{
		// Buttons without a name text are left unchanged.
		if (!levelName) return;

		leaderBoardActivator.leaderboardId = sceneName;

		if (newSprite)
		{
			sprite = newSprite;
			sprite.transform.position = transform.position;
			sprite.gameObject.SetActive(true);
		}

		transform.parent.gameObject.SetActive(true);
		level = levelNumber;
		levelName.text = name.ToUpper();
		levelName.gameObject.SetActive(true);

		// Unlocked when the highest passed level is at least this level's number; ActivateAsNext
		// can open a locked button afterwards.
		ToggleLockElements(DataManager.GetHighestPassedLevel() >= levelNumber);

		int stars = DataManager.GetLevelStars(sceneName);
		// Shows one shuriken per star, up to three; 2 stars show the first two and hide the third.
		for (int i = 0; i < 3; ++i)
		{
			if (stars <= 0) whiteShurikens[i].gameObject.SetActive(false);
			else 
			{
				whiteShurikens[i].gameObject.SetActive(true);
				stars -= 1;
			}
		}

		float time = DataManager.GetLevelTime(sceneName);
		// Runs after ToggleLockElements, so this decides the time text's visibility; a negative
		// stored time hides it.
		if (time < 0)
		{
			timeText.gameObject.SetActive(false);
		}
		else
		{	timeText.text = Helpers.TimeToString(time);
			timeText.gameObject.SetActive(true);
		}
	}

	private void ToggleLockElements(bool open)
	{
		GetComponent<Collider>().enabled = open;
		whiteShurikens[0].parent.gameObject.SetActive(open);
		levelName.gameObject.SetActive(open);
		timeText.gameObject.SetActive(open);
		lockOverlay.SetActive(!open);
	}

	public void HideSprite()
	{
		if (sprite) sprite.gameObject.SetActive(false);
	}

	public void DetatchHighlight()
	{
		levelImageHighLight = null;
	}
}
