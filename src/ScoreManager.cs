/*
 * Per-level scoring. FixedUpdate adds time until the exit reports the level finished, and it
 * counts attack combos from the ninja's state. Karma arrives through GainKarma. GrantScore, called
 * at the end, stores the results through DataManager, sets PersistingManager's flags, reports
 * achievements and shows or moves the exit screen's signs.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour {
	public bool showInfo;

	public Exit exit;
	public int threeStarsMinutes;
	public int twoStarMinutes;

	public float threeStarSeconds;
	public float twoStarSeconds;

	public int requiredSpirits = 9;
	public float requiredTime;

	public float exitScreenBoxOffset;
	
	public string levelCompleteAchievement;

	private bool ninjaWasAttacking;

	private int longestCombo;
	private int currentCombo;
	private float currentTime;

	private bool newBestTime;
	
	private Ninja ninja;

	private int karma;
	
	public float CurrentTime {
		get {return currentTime;}
	}
	
	public bool TimeForThreeStars {
		// The limit in seconds is minutes × 60 plus seconds: 1 and 30 give 90, so a time of 89.9
		// qualifies. Two stars use the same rule.
		get {return currentTime <= (threeStarsMinutes * 60 + threeStarSeconds);}
	}
	
	public bool TimeForTwoStars {
		get {return currentTime <= (twoStarMinutes * 60 + twoStarSeconds);}
	}

	public bool SufficientTime {
		get { return currentTime <= requiredTime;}
	}

	public bool SufficientSpirits {
		get { return karma >= requiredSpirits;}
	}

	public int CollectedKarma {
		get {return karma;}
	}

	public bool NewBestTime {
		get {return newBestTime;}
	}

	private bool largeSpiritFound;
	public void LargeSpiritFound() {
		largeSpiritFound = true;
	}

	public bool IsLargeSpiritFound {
		get {return largeSpiritFound;}
	}

	void Start() {
		ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();

		if(!exit) {
			exit = GameObject.FindGameObjectWithTag("Exit").GetComponentInChildren<Exit>();
		}

		// The clock box is placed from the screen width at Start and is not updated afterwards.
		clockPosition = new Rect(Screen.width - 100, 10, 80, 45);
	}

	void FixedUpdate() {
		HandleTime();
		HandleCombos();

	}

	Rect clockPosition;
	void OnGUI() {
		if(!showInfo) return;

		// For 125.6 s this gives minutes 2 and rounded seconds 6, shown as "2:6" without zero
		// padding.
		int minutes = (int)(currentTime / 60);
		var floatSeconds = Mathf.Round(currentTime % 60);
		string text = minutes + ":" + floatSeconds + "\nCombo: " + longestCombo;
		GUI.Box(clockPosition, text);
	}

	void HandleTime() {
		if(exit.LevelFinished) return;

		// Accumulates scaled fixed-step time, so time scale changes affect the clock.
		currentTime += Time.fixedDeltaTime;
	}

	void HandleCombos() {
		if(!ninja) 
			return;

		// Counts a rising edge of Attacking as one hit; the combo resets once the ninja is
		// grounded with no attack in progress.
		if(!ninjaWasAttacking && ninja.Attacking)
			IncrementCombo();

		ninjaWasAttacking = ninja.Attacking;

		if(!ninja.AttackInProgress && ninja.Grounded)
			currentCombo = 0;
	}

	void IncrementCombo() {
		currentCombo++;

		if(currentCombo > longestCombo)
			longestCombo = currentCombo;

		// Reports on every increment beyond 4, but DataManager acts only on lengths of 5 and 10.
		if(longestCombo > 4)
			DataManager.ReportLongCombo(longestCombo);
	}

	public void GainKarma(int amount) {
		karma += amount;
	}

	public void ResetTime() {
		currentTime = 0f;
	}

	public void GrantScore(int grantedStars, float finishTime) {
		// Save highest passed level
		var passed = DataManager.LevelPassed(Application.loadedLevel);

		// The flag is only ever set true here, so a new record from an earlier level is not
		// cleared.
		if(!PersistingManager.newHighestLevel)
			PersistingManager.newHighestLevel = passed;

		// See if current stars are greater than the old ones
		var oldStars = DataManager.GetLevelStars(Application.loadedLevelName);

		// Requires an earlier stars record, so a first clear never counts as a new star score.
		if(oldStars > -1 && oldStars < grantedStars)
			PersistingManager.newStarScore = true;

		// Save stars.
		DataManager.SetLevelStars(Application.loadedLevelName, grantedStars);

		// Save best time
		newBestTime = DataManager.SetLevelTime(Application.loadedLevelName, finishTime);

		if(!newBestTime && exit.newBestTime)
			exit.newBestTime.SetActive(false);

		// Save karma.
		DataManager.AddKarma(karma);

		// A null or empty achievement name reports nothing.
		if(levelCompleteAchievement != null && levelCompleteAchievement != "")
			AchievementGateway.ReportProgress(levelCompleteAchievement, 100);
		
		// COLLECTOR achievement
		if(karma >= 2000)
			AchievementGateway.ReportProgress("COLLECTOR", 100);

		if(largeSpiritFound) {
			// Returns false when the spirit was already recorded on an earlier run, and then the
			// sign is hidden and the local flag cleared.
			if(DataManager.LargeSpiritFound()) {
				
				PersistingManager.newLargeSpirit = true;
				
				// When both signs show, they are spread to minus and plus exitScreenBoxOffset so
				// they do not overlap.
				if(newBestTime) {
					// switch 'sign' positions
					Transform bestTimeSign = exit.newBestTime.transform;
					bestTimeSign.localPosition = new Vector3(-exitScreenBoxOffset, bestTimeSign.localPosition.y, bestTimeSign.localPosition.z);


					Transform largeSpiritSign = exit.largeSpiritFound.transform;
					largeSpiritSign.localPosition = new Vector3(exitScreenBoxOffset, largeSpiritSign.localPosition.y, largeSpiritSign.localPosition.z);

				}
			}
			else if(exit.largeSpiritFound) {
				exit.largeSpiritFound.SetActive(false);
				largeSpiritFound = false;
			}
		}
		else if(exit.largeSpiritFound) {
			exit.largeSpiritFound.SetActive(false);
		}
	}

}
