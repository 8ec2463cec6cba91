/*
 * Static wrapper over PlayerPrefs that stores the player's progress. It builds string keys, per
 * level by joining the level name with a suffix, and reads and writes language, highest level,
 * best times, stars, fails, karma, power-up counts, found large spirits, deaths, key uses and
 * lever uses. Each write is followed by PlayerPrefs.Save. Getters return a sentinel (null, -1 or
 * 0) when the key is absent. Some writers also send analytics events, leaderboard scores or
 * achievement reports when a count reaches a set value.
 */
using UnityEngine;

public static class DataManager 
{
	public static string LeversKey() {
		return "Levers";
	}

	public static string KeysKey() {
		return "Keys";
	}

	public static string ComboKey() {
		return "Combo";
	}

	public static string DeathsKey() {
		return "Deaths";
	}

	/// <summary>
	/// Builds a per-level key from the level name, so "Forest" becomes "Forest stars"; the time and
	/// fails keys follow the same pattern.
	/// </summary>
	public static string LevelStarsKey(string level) {
		return level + " stars";
	}
		
	public static string LevelTimeKey(string level) {
		return level + " time";
	}

	public static string LargeSpiritKey(string level) {
		return "Large spirit " + level;
	}

	public static string LargeSpiritAmountKey() {
		return "Large spirits";
	}
	
	/// <summary>
	/// This single key is shared by SetHighestLevel, LevelPassed and GetHighestPassedLevel.
	/// </summary>
	public static string LevelPassedKey() {
		return "Highest level";
	}
	
	public static string LevelFailsKey(string level) {
		return level + " fails";
	}
	
	private static string KarmaKey() {
		return "Karma";
	}

	private static string PowerUpKey(string powerUpName) {
		return "PU" + powerUpName;
	}

	private static string LanguageKey() {
		return "Language";
	}

	public static void SetLanguage(string language) {
		string key = LanguageKey();
		PlayerPrefs.SetString(key, language);
		PlayerPrefs.Save();
	}

	public static string GetLanguage() {
		string key = LanguageKey();

		if(!PlayerPrefs.HasKey(key))
			return null;

		return PlayerPrefs.GetString(key);
	}

	public static void SetHighestLevel(int value) {
		string key = LevelPassedKey();
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Only raises the stored value: with 4 stored, level 4 returns false and changes nothing,
	/// while level 5 reports analytics, stores 5 and returns true. With nothing stored, any level
	/// is accepted.
	/// </summary>
	public static bool LevelPassed(int level) {
		string key = LevelPassedKey();
		
		if(PlayerPrefs.HasKey(key) && PlayerPrefs.GetInt(key) >= level)
			return false;

		AnalyticsEvents.NewHighestLevelPassed(level);
		
		PlayerPrefs.SetInt(key, level);
		PlayerPrefs.Save();

		return true;
	}

	/// <summary>
	/// The analytics event and the leaderboard report happen on every call, before the comparison.
	/// The stored time is replaced only by a strictly lower one: with 42.5 stored, a time of 42.5
	/// returns false.
	/// </summary>
	public static bool SetLevelTime(string level, float time) {
		AnalyticsEvents.LevelPassed(level);

		ReportScoreToLeaderboard(level, time);

		string key = LevelTimeKey(level);

		// If the level time has not been registered yet.
		if(!PlayerPrefs.HasKey(key))
			AnalyticsEvents.LevelPassedForFirstTime(level, time);

		if(PlayerPrefs.HasKey(key) && PlayerPrefs.GetFloat(key) <= time)
			return false;

		PlayerPrefs.SetFloat(key, time);
		PlayerPrefs.Save();

		return true;		
	}

	private static void ReportScoreToLeaderboard(string level, float time) {
		if(!LeaderboardGateway.IsAuthenticated())
			return;
		
		// Converts seconds to hundredths, and the cast truncates: 12.345 s gives 1234. The
		// callback ignores the result.
		long score = (long) (time * 100);
		
		LeaderboardGateway.ReportScore(level, score, delegate(bool result) {
			return;
		});
	}

	/// <summary>
	/// -1 means no time has been recorded for this level.
	/// </summary>
	public static float GetLevelTime(string level) {
		string key = LevelTimeKey(level);
		
		if(!PlayerPrefs.HasKey(key))
			return -1f;
		
		return PlayerPrefs.GetFloat(key);
	}
	
	/// <summary>
	/// Keeps the maximum: with 3 stored, a call with 2 or 3 is ignored.
	/// </summary>
	public static void SetLevelStars(string level, int stars) {
		string key = LevelStarsKey(level);

		if(PlayerPrefs.HasKey(key) && PlayerPrefs.GetInt(key) >= stars)
			return;

		PlayerPrefs.SetInt(key, stars);
		PlayerPrefs.Save();
	}
	
	public static int GetLevelStars(string level) {
		string key = LevelStarsKey(level);

		if(!PlayerPrefs.HasKey(key))
			return -1;

		return PlayerPrefs.GetInt(key);
	}
	
	public static int GetHighestPassedLevel() {
		string key = LevelPassedKey();

		if(!PlayerPrefs.HasKey(key))
			return -1;

		return PlayerPrefs.GetInt(key);
	}

	/// <summary>
	/// Fails are counted only while the level has no stars record. The first fail stores 1, and
	/// each later fail adds one.
	/// </summary>
	public static void FailLevel(string level) {
		string starsKey = LevelStarsKey(level);

		// Do not add fail if there are stars registered. This means that the level
		// was already passed.
		if(PlayerPrefs.HasKey(starsKey))
			return;

		string failsKey = LevelFailsKey(level);
		
		if(!PlayerPrefs.HasKey(failsKey))
			PlayerPrefs.SetInt(failsKey, 1);
		else
			PlayerPrefs.SetInt(failsKey, PlayerPrefs.GetInt(failsKey) + 1);

		PlayerPrefs.Save();
	}

	/// <summary>
	/// With no stored karma, the amount becomes the starting value.
	/// </summary>
	public static void AddKarma(int amount) {
		string key = KarmaKey();
		
		if(!PlayerPrefs.HasKey(key))
			PlayerPrefs.SetInt(key, amount);
		else {
			int karma = PlayerPrefs.GetInt(key);
			PlayerPrefs.SetInt(key, karma + amount);
		}
			
		
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Does nothing when no karma is stored. A negative stored value counts as 0 before
	/// subtracting: stored 10 with amount 3 gives 7, and stored -5 with amount 3 gives -3.
	/// </summary>
	public static void DecreaseKarma(int amount) {
		string key = KarmaKey();

		if(!PlayerPrefs.HasKey(key))
			return;

		int karma = PlayerPrefs.GetInt(key);

		karma = (karma < 0) ? 0 : karma;

		PlayerPrefs.SetInt(key, karma - amount);
			
		PlayerPrefs.Save();
	}

	public static void SetKarma(int amount) {
		string key = KarmaKey();

		PlayerPrefs.SetInt(key, amount);
		PlayerPrefs.Save();
	}

	public static int GetKarma() {
		string key = KarmaKey();
		
		if(!PlayerPrefs.HasKey(key))
			return 0;
		
		return PlayerPrefs.GetInt(key);
	}

	public static void SetPowerUpAmount(string powerUpName, int amount) {
		string key = PowerUpKey(powerUpName);
		PlayerPrefs.SetInt(key, amount);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Power-up counts are keyed by "PU" followed by the prefab name, and an absent key reads as 0.
	/// </summary>
	public static int GetPowerUpAmount(string powerUpName) {
		string key = PowerUpKey(powerUpName);

		if(!PlayerPrefs.HasKey(key))
			return 0;
		
		return PlayerPrefs.GetInt(key);
	}

	public static bool IsLargeSpiritFound(string sceneName) {
		string largeSpiritKey = LargeSpiritKey(sceneName);

		return PlayerPrefs.HasKey(largeSpiritKey);
	}

	/// <summary>
	/// Works on the currently loaded scene. It returns false when this scene's spirit is already
	/// recorded, so the total rises at most once per scene.
	/// </summary>
	public static bool LargeSpiritFound() {
		string sceneName = Application.loadedLevelName;
		string largeSpiritKey = LargeSpiritKey(sceneName);
		
		// If key is found, the level score has already stored that the large spirit found.
		if(PlayerPrefs.HasKey(largeSpiritKey)) 
			return false;

		PlayerPrefs.SetInt(largeSpiritKey, 1); // mark that this level has large spirit found

		// Save current found large spirit amount
		string key = LargeSpiritAmountKey();
		int amount = 1;

		if(!PlayerPrefs.HasKey(key)) {
			PlayerPrefs.SetInt(key, amount); // increase found spirits by one
		}
		else {
			amount = PlayerPrefs.GetInt(key) + 1;
			PlayerPrefs.SetInt(key, amount);
		}

		PlayerPrefs.Save();

		// Trigger achievement
		if(amount == 10 || amount == 20 || amount == 30) {
			bool ten = amount == 10;

			string achievementName = ten ? "TREASURE_FINDER" : "TREASURE_HUNTER";

			if(amount == 30) {
				achievementName = "TREASURE_HOARDER";
			}

			AchievementGateway.ReportProgress(achievementName, 100);
		}

		return true;
	}

	public static void AddDeath() {
		string key = DeathsKey();
		int deathCount = 1;
		
		if(PlayerPrefs.HasKey(key))
			deathCount += PlayerPrefs.GetInt(key);
		
		PlayerPrefs.SetInt(key, deathCount);
		PlayerPrefs.Save();

		// Exact equality reports RAMBO only at the 100th death and KAMIKAZE only at the 500th.
		if(deathCount == 100 || deathCount == 500) {
			bool rambo = deathCount == 100;
			string achievementName = rambo ? "RAMBO" : "KAMIKAZE"; 
			AchievementGateway.ReportProgress(achievementName, 100);
		}
	}

	/// <summary>
	/// Only lengths of exactly 5 or 10 report anything; other lengths are ignored.
	/// </summary>
	public static void ReportLongCombo(int comboLength) {
		if(comboLength == 5) {
			AchievementGateway.ReportProgress("BROWN_BELT", 100);
		}
		else if(comboLength == 10) {
			AchievementGateway.ReportProgress("BLACK_BELT", 100);
		}
	}

	public static void AddKeyUse() {
		string key = KeysKey();
		int keyCount = 1;
		
		if(PlayerPrefs.HasKey(key))
			keyCount += PlayerPrefs.GetInt(key);
		
		PlayerPrefs.SetInt(key, keyCount);
		PlayerPrefs.Save();

		// Reports only when the running total is exactly 50; lever uses follow the same rule.
		if(keyCount == 50) {
			AchievementGateway.ReportProgress("ESCAPE_ARTIST", 100);
		}
	}

	public static void AddLeverUse() {
		string key = LeversKey();
		int leverCount = 1;

		if(PlayerPrefs.HasKey(key))
			leverCount += PlayerPrefs.GetInt(key);

		PlayerPrefs.SetInt(key, leverCount);
		PlayerPrefs.Save();

		if(leverCount == 50) {
			AchievementGateway.ReportProgress("ENGINEER", 100);
		}
	}
}
