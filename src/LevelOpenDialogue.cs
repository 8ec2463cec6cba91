/*
 * A single dialog, reached through the static Open, that shows a level's name and star row and
 * then opens an overlay. The recorded time appears only when the level has stars. Awake registers
 * the instance and hides the dialog, so Open works only after that Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelOpenDialogue : MonoBehaviour {

	public Text levelNameText;
	public Text timeText;
	public MapOverlay mapOverlay;
	public Image[] stars;
	public Color greyStarColor;
	
	private string scene;
	
	private Color starStartColor;
	
	private static LevelOpenDialogue instance;
	
	public string startLevelSound, closeSound;
	
	private void Awake() {
		instance = this;
		gameObject.SetActive(false);
		
		// The first star's starting colour serves as the lit colour for every star.
		starStartColor = stars[0].color;
	}
	
	private void Activate(string sceneName, string levelName) {
		scene = sceneName;
		levelNameText.text = levelName;
		gameObject.SetActive(true);
		
		int levelStars = DataManager.GetLevelStars(sceneName);
		
		if (levelStars > 0) {
			float time = DataManager.GetLevelTime(sceneName);
			SetTimeText(Helpers.TimeToString(time));
		} else {
			SetTimeText(string.Empty);
		}
		
		// levelStars counts down once per icon: with 2 stars and 3 icons, the first two stay lit
		// and the third turns grey.
		for (int i = 0; i < stars.Length; i++) {
			stars[i].color = levelStars > 0 ? starStartColor : greyStarColor;
			levelStars--;
		}
		
		mapOverlay.Activate();
	}
	
	private void SetTimeText(string text) {
		timeText.text = text;
	}
	
	public static void Open(string sceneName, string levelName) {
		instance.Activate(sceneName, levelName);
	}
	
	public void Close() {
		SoundManager.PlayParentedSound(closeSound, gameObject);
		
		gameObject.SetActive(false);
		mapOverlay.Deactivate();
	}
	
	public void OpenLevel() {
		SoundManager.PlayParentedSound(startLevelSound, gameObject);
		LoadingScreen.instance.Activate(scene);
	}
	
	public void OpenLeaderboard() {
		
	}
}
