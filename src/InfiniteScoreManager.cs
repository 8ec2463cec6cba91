using UnityEngine;

/// <summary>
/// The endless run's score, kills, combo and money, kept on the main camera.
/// </summary>
public class InfiniteScoreManager : MonoBehaviour
{
	public InfiniteScoreText scoreText;
	public MoneyText moneyText;

	int score;
	int kills;
	int combo;
	bool ninjaWasAttacking;

	Ninja ninja;
	LevelGenerator levelGenerator;
	DeathScreen deathScreen;

	public int Score { get { return score; } }

	/// <summary>
	/// Counted by Progress: each scoring kill of this run adds one, and so does a score trigger.
	/// </summary>
	public int Kills { get { return kills; } }

	/// <summary>
	/// Attacks chained since the ninja last stood on the ground; 1 when there is no chain.
	/// </summary>
	public int CurrentCombo { get { return combo < 1 ? 1 : combo; } }

	void Start()
	{
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		if (player)
			ninja = player.GetComponent<Ninja>();

		levelGenerator = GameObject.FindGameObjectWithTag("Level Generator").GetComponent<LevelGenerator>();
		deathScreen = GetComponent<DeathScreen>();

		// The score text can also be reached through the flying score texts' target.
		if (!scoreText)
		{
			AppearingTextTarget appearingTextTarget = GetComponent<AppearingTextTarget>();
			if (appearingTextTarget)
				scoreText = appearingTextTarget.infiniteScoreText;
		}
	}

	void FixedUpdate()
	{
		HandleCombo();
	}

	/// <summary>
	/// As in the story mode: each new attack raises the combo, and it ends once the ninja is on the
	/// ground with no attack in progress.
	/// </summary>
	void HandleCombo()
	{
		if (!ninja)
			return;

		bool attacking = ninja.Attacking && !ninja.Dead;

		if (!ninjaWasAttacking && attacking)
		{
			combo++;
			if (combo > 4)
				DataManager.ReportLongCombo(combo);
		}

		ninjaWasAttacking = attacking;

		if (!ninja.AttackInProgress && ninja.Grounded)
			combo = 0;
	}

	/// <summary>
	/// One step of score, called for each scoring kill and score trigger: worth the world level (1
	/// in challenge mode), doubled while the score doubler is on. The score text counts the same.
	/// </summary>
	public void Progress()
	{
		int scoreToAdd = levelGenerator.WorldLevel;
		if (deathScreen && deathScreen.ChallengeModeOn)
			scoreToAdd = 1;
		if (ScoreDoubler.DoublingOn)
			scoreToAdd *= 2;

		score += scoreToAdd;
		kills++;

		if (scoreText)
			scoreText.GainScore(ScoreDoubler.DoublingOn);
	}

	/// <summary>
	/// Spirits are banked at once, so the death screen and paid continues see them.
	/// </summary>
	public void GainMoney(int amount)
	{
		int money = InfiniteDataManager.AddMoney(amount);
		if (moneyText)
			moneyText.UpdateText(money);
	}

	/// <summary>
	/// Shows the saved balance again after money was spent elsewhere.
	/// </summary>
	public void RefreshMoney()
	{
		if (moneyText)
			moneyText.UpdateText(InfiniteDataManager.GetMoneyAmount());
	}
}
