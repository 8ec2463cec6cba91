using UnityEngine;
using System;

/// <summary>
/// Static wrapper over PlayerPrefs for the endless mode; every setter saves immediately, like
/// DataManager does for the story mode.
/// </summary>
public static class InfiniteDataManager 
{
	private static string MoneyKey() {
		return "Money";
	}

	private static string GameTimeKey() {
		return "Game time";
	}

	private static string WorldLevelKey(string worldName) {
		return worldName + " level";
	}

	private static string WorldUnlockedKey(string worldName) {
		return worldName + " unlocked";
	}

	private static string HighScoreKey(string worldName) {
		return worldName + " high score";
	}

	private static string KillsKey(string worldName) {
		return worldName + " kills";
	}

	private static string LuckySummonsKey(string worldName) {
		return worldName + " lucky summons";
	}

	private static string SkinLevelKey(string skinName) {
		return skinName + " skin level";
	}

	private static string SelectedSkinKey() {
		return "Selected skin";
	}

	private static string PreviousWorldKey() {
		return "Previous world";
	}

	private static string TutorialPassedKey() {
		return "Tutorial passed";
	}

	private static string FreeMoneyTimeKey() {
		return "Free money time";
	}

	private static string FreeGiftTimeKey() {
		return "Free gift time";
	}

	private static string AdsRemovedKey() {
		return "Ads removed";
	}

	private static string MusicMutedKey() {
		return "Music muted";
	}

	private static string EffectsMutedKey() {
		return "Effects muted";
	}

	private static string EnemyKillsKey(string enemyName) {
		return "Killed " + enemyName;
	}

	private static string TotalEnemyKillsKey() {
		return "Killed enemies";
	}

	private static string PowerUpCollectsKey(string powerUpName) {
		return "Collected " + powerUpName;
	}

	private static string TotalPowerUpCollectsKey() {
		return "Collected power-ups";
	}

	private static int GetInt(string key, int defaultValue) {
		if(!PlayerPrefs.HasKey(key))
			return defaultValue;

		return PlayerPrefs.GetInt(key);
	}

	private static void SetInt(string key, int value) {
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Adds amount to the stored int (0 if unset), saves, and returns the new value.
	/// </summary>
	private static int AddInt(string key, int amount) {
		int value = GetInt(key, 0) + amount;
		SetInt(key, value);
		return value;
	}

	/// <summary>
	/// Times are kept as their ticks in a string, since PlayerPrefs has no long.
	/// </summary>
	private static void SetTime(string key, DateTime time) {
		PlayerPrefs.SetString(key, time.Ticks.ToString());
		PlayerPrefs.Save();
	}

	/// <summary>
	/// Null when no time is stored or the stored text is not a tick count.
	/// </summary>
	private static DateTime? GetTime(string key) {
		if(!PlayerPrefs.HasKey(key))
			return null;

		long ticks;
		if(!long.TryParse(PlayerPrefs.GetString(key), out ticks))
			return null;

		return new DateTime(ticks);
	}

	public static int GetMoneyAmount() {
		return GetInt(MoneyKey(), 0);
	}

	public static void SetMoneyAmount(int amount) {
		SetInt(MoneyKey(), amount);
	}

	/// <summary>
	/// A negative amount spends; callers check the balance first. Returns the new balance.
	/// </summary>
	public static int AddMoney(int amount) {
		return AddInt(MoneyKey(), amount);
	}

	/// <summary>
	/// Adds the seconds to the stored total play time and returns the total in whole seconds.
	/// </summary>
	public static int AddGameTime(float seconds) {
		string key = GameTimeKey();
		float total = seconds;

		if(PlayerPrefs.HasKey(key))
			total += PlayerPrefs.GetFloat(key);

		PlayerPrefs.SetFloat(key, total);
		PlayerPrefs.Save();

		return (int) total;
	}

	/// <summary>
	/// Every world starts at level 1.
	/// </summary>
	public static int GetWorldLevel(string worldName) {
		return GetInt(WorldLevelKey(worldName), 1);
	}

	/// <summary>
	/// Raises the world level by one and returns the new level.
	/// </summary>
	public static int UpgradeWorld(string worldName) {
		int level = GetWorldLevel(worldName) + 1;
		SetInt(WorldLevelKey(worldName), level);
		return level;
	}

	public static void ReportWorldUpgrade() {
		InfiniteAnalyticsManager.RegisterGameTimeEvent("World Upgrade");
	}

	public static bool IsWorldUnlocked(string worldName) {
		return GetInt(WorldUnlockedKey(worldName), 0) == 1;
	}

	public static void UnlockWorld(string worldName) {
		SetInt(WorldUnlockedKey(worldName), 1);
		InfiniteAnalyticsManager.RegisterGameTimeEvent(worldName + " unlocked");
	}

	public static string GetPreviousWorld() {
		string key = PreviousWorldKey();

		if(!PlayerPrefs.HasKey(key))
			return null;

		return PlayerPrefs.GetString(key);
	}

	public static void SetPreviousWorld(string worldName) {
		PlayerPrefs.SetString(PreviousWorldKey(), worldName);
		PlayerPrefs.Save();
	}

	/// <summary>
	/// 0 when the world has no score stored.
	/// </summary>
	public static int GetHighScore(string worldName) {
		return GetInt(HighScoreKey(worldName), 0);
	}

	/// <summary>
	/// Returns true and stores the score only when it beats the stored high score; a tie keeps the
	/// old record and returns false.
	/// </summary>
	public static bool RegisterScore(string worldName, int score) {
		if(score <= GetHighScore(worldName))
			return false;

		SetInt(HighScoreKey(worldName), score);
		return true;
	}

	/// <summary>
	/// The endless mode names no achievement of its own, so a finished run has none to report.
	/// </summary>
	public static void ReportRunAchievements() {
	}

	public static int GetKills(string worldName) {
		return GetInt(KillsKey(worldName), 0);
	}

	/// <summary>
	/// Adds the run's kills to the world's total. Each time the total passes a multiple of
	/// requiredKills the world gains a lucky summon, e.g. 480 + 50 with 500 required gives one.
	/// Returns the lucky summons gained.
	/// </summary>
	public static int ReportKills(string worldName, int runKills, int requiredKills) {
		int oldKills = GetKills(worldName);
		int newKills = oldKills + runKills;
		SetInt(KillsKey(worldName), newKills);

		if(requiredKills <= 0)
			return 0;

		int respins = newKills / requiredKills - oldKills / requiredKills;

		if(respins > 0)
			AddInt(LuckySummonsKey(worldName), respins);

		return respins;
	}

	public static int GetLuckySummons(string worldName) {
		return GetInt(LuckySummonsKey(worldName), 0);
	}

	/// <summary>
	/// Uses one lucky summon of the world; the count never goes below 0.
	/// </summary>
	public static void UseLuckySummons(string worldName) {
		int summons = GetLuckySummons(worldName);

		if(summons < 1)
			return;

		SetInt(LuckySummonsKey(worldName), summons - 1);
	}

	/// <summary>
	/// 0 means the skin has never been received, which keeps it locked.
	/// </summary>
	public static int GetSkinLevel(string skinName) {
		return GetInt(SkinLevelKey(skinName), 0);
	}

	/// <summary>
	/// Each receipt raises the skin's level by one; returns the new level, so 1 is a first summon.
	/// </summary>
	public static int SkinReceived(string skinName) {
		return AddInt(SkinLevelKey(skinName), 1);
	}

	/// <summary>
	/// Null until a skin has been selected.
	/// </summary>
	public static string GetSelectedSkin() {
		string key = SelectedSkinKey();

		if(!PlayerPrefs.HasKey(key))
			return null;

		return PlayerPrefs.GetString(key);
	}

	public static void SetSelectedSkin(string skinName) {
		PlayerPrefs.SetString(SelectedSkinKey(), skinName);
		PlayerPrefs.Save();
	}

	public static bool IsTutorialPassed() {
		return GetInt(TutorialPassedKey(), 0) == 1;
	}

	public static void TutorialPassed() {
		SetInt(TutorialPassedKey(), 1);
	}

	public static DateTime? GetFreeMoneyTime() {
		return GetTime(FreeMoneyTimeKey());
	}

	public static void SetFreeMoneyTime(DateTime time) {
		SetTime(FreeMoneyTimeKey(), time);
	}

	/// <summary>
	/// Null until a free or lucky summon has been used.
	/// </summary>
	public static DateTime? GetPreviousFreeGiftTime() {
		return GetTime(FreeGiftTimeKey());
	}

	public static void SetPreviousFreeGiftTime(DateTime time) {
		SetTime(FreeGiftTimeKey(), time);
	}

	public static bool AreAdsRemoved() {
		return GetInt(AdsRemovedKey(), 0) == 1;
	}

	public static void RemoveAdsBought() {
		SetInt(AdsRemovedKey(), 1);
	}

	public static bool IsMusicMuted() {
		return GetInt(MusicMutedKey(), 0) == 1;
	}

	public static bool IsSFXMuted() {
		return GetInt(EffectsMutedKey(), 0) == 1;
	}

	/// <summary>
	/// Flips the saved flag; SoundManager keeps the live mute state and restores the saved one.
	/// </summary>
	public static void ToggleMusicMute() {
		SetInt(MusicMutedKey(), GetInt(MusicMutedKey(), 0) == 1 ? 0 : 1);
	}

	public static void ToggleSFXMute() {
		SetInt(EffectsMutedKey(), GetInt(EffectsMutedKey(), 0) == 1 ? 0 : 1);
	}

	// Deaths, key gates and levers keep the story mode's counters and achievements.
	public static void ReportDeath() {
		DataManager.AddDeath();
	}

	public static void ReportKeyGateUse() {
		DataManager.AddKeyUse();
	}

	public static void ReportLeverUse() {
		DataManager.AddLeverUse();
	}

	/// <summary>
	/// Counts kills per enemy name and in total.
	/// </summary>
	public static void ReportEnemyKill(string enemyName) {
		AddInt(EnemyKillsKey(enemyName), 1);
		AddInt(TotalEnemyKillsKey(), 1);
	}

	/// <summary>
	/// Counts collects per power-up name and in total, and sends the collect to analytics.
	/// </summary>
	public static void ReportPowerUpCollect(string powerUpName) {
		AddInt(PowerUpCollectsKey(powerUpName), 1);
		AddInt(TotalPowerUpCollectsKey(), 1);

		InfiniteAnalyticsManager.RegisterGameTimeEvent(powerUpName + " collected");
	}
}
