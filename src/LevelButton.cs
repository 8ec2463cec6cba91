/*
 * Drives one level node on the map. A first tap selects it, deselects the previous node through a
 * shared static and shows the best time. A second tap on the same node starts loading its scene.
 * It also locks the node, runs the unlock after its LevelPath finishes, and sets how many star
 * icons stay visible.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButton : MonoBehaviour {

	public GameObject largeSpirit;
	public Animator animator;
	public Animator starsAnimator;
	public Animator largeSpiritAnimator;
	public string sceneName;
	public string levelName;
	public Button button;
	public Button leaderboardButton;
	public string soundEvent;
	public string levelOpenSound;
	public string unlockSound;
	
	public Image[] stars;
	
	public Text levelNameText;
	public Text timeText;
	public LevelPath levelPath;
	
	public SplitToPieces lockSplitToPieces;
	
	public Animator keyHoleAnimator;
	
	public Text number;
	
	public float starDelay = 0.9f;
	
	/// <summary>
	/// Shared by all buttons and reset in each Awake, so a freshly loaded map starts with nothing
	/// selected.
	/// </summary>
	private static LevelButton activeButton;

	private void Awake() {
		activeButton = null;
		
		bool largeSpiritFound = DataManager.IsLargeSpiritFound(sceneName);
		
		if (!largeSpiritFound) {
			largeSpirit.SetActive(false);
		}
	}

	public void Deselect() {
		animator.SetBool("Active", false);	
	}
	
	public void Activate() {		
		if (this != activeButton) {
			if (activeButton != null)
				activeButton.Deselect();
			
			SoundManager.PlaySound(soundEvent);
			
			animator.SetBool("Active", true);
			activeButton = this;
			
			// A time of zero or less counts as no recorded time.
			float time = DataManager.GetLevelTime(sceneName);
			
			if (time > 0) {
				timeText.text = Helpers.TimeToString(time);
			} else {
				timeText.text = "0:00.00";
			}
		} else {
			StartLevelLoad();
		}
	}
	
	private void StartLevelLoad() {
		SoundManager.PlaySound(levelOpenSound);
		LoadingScreen.instance.Activate(sceneName);
	}
	
	public void LargeSpiritAppear() {
		largeSpiritAnimator.SetTrigger("Appear");
	}
	
	public void Lock() {
		button.interactable = false;
		
		// Passing -1 hides every star.
		HideStars(-1);
		
		levelNameText.enabled = false;
		number.enabled = false;
		
		if (levelPath)
			levelPath.Lock();
		
		lockSplitToPieces.gameObject.SetActive(true);
	}
	
	public void AnimateStars() {
		starsAnimator.SetTrigger("Hide");
		// Stars reappear starDelay seconds after the hide trigger, through a method looked up by
		// name.
		Invoke("ActivateStarsAnimation", starDelay);
	}
	
	private void ActivateStarsAnimation() {
		starsAnimator.SetTrigger("Appear");
	}
	
	public void UnlockPath() {
		levelPath.Unlock(this);
	}
	
	/// <summary>
	/// LevelPath calls this after its last dot appears; the lock pieces are reparented under this
	/// button.
	/// </summary>
	public void Unlock() {
		lockSplitToPieces.Activate(0f);
		for (int i = 0; i < lockSplitToPieces.bodyParts.Count; i++) {
			lockSplitToPieces.bodyParts[i].transform.parent = transform;
		}
		
		animator.SetTrigger("Unlock");
		keyHoleAnimator.SetTrigger("Disappear");
		
		button.interactable = true;
		levelNameText.enabled = true;
		number.enabled = true;
		
		SoundManager.PlayParentedSound(unlockSound, gameObject);
	}
	
	public void HideStars(int starsShown) {
		// Zero or a negative count hides all stars.
		if (starsShown < 1) {
			for (int i = 0; i < stars.Length; i++) {
				stars[i].gameObject.SetActive(false);
			}
			
			return;
		}
		
		// Hides from the end down to index starsShown: with 3 stars and starsShown 1, only index 0
		// stays visible.
		for (int i = stars.Length - 1; i >= starsShown; i--) {
			stars[i].gameObject.SetActive(false);
		}
	}
	
	public void OpenLeaderboard() {
	}
	
	public void SetPressed(bool value) {
		animator.SetBool("Pressed", value);
	}
	
	public void SetLeaderboardPressed(bool value) {
		animator.SetBool("Leaderboard Pressed", value);
	}
}
