/*
 * Each frame compares the score manager's combo with the last value seen and, when it has risen,
 * spawns a pooled ComboBonus at the ninja's latest attack target, labelled with the previous
 * combo.
 */
using UnityEngine;

public class ComboBonusSpawner : Pooler
{
	private Ninja ninja;
	private InfiniteScoreManager infiniteScoreManager;
	private Transform previousAttackTarget;
	
	private int currentCombo = 1;

	void Start ()
	{
		ninja = GameObject.FindGameObjectWithTag ("Player").GetComponent<Ninja> ();
		infiniteScoreManager = Camera.main.GetComponent<InfiniteScoreManager> ();
	}
	
	void Update ()
	{
		// The two checks together mean a strict increase.
		if (infiniteScoreManager.CurrentCombo >= currentCombo && infiniteScoreManager.CurrentCombo != currentCombo) {
			ComboBonus comboBonus = SpawnFromPool ().GetComponent<ComboBonus> ();
			comboBonus.transform.position = previousAttackTarget.position;
			comboBonus.Initialize (currentCombo);
		}

		currentCombo = infiniteScoreManager.CurrentCombo;

		// Keeps the last non-null target, so a position remains after the ninja's target is
		// cleared.
		if (ninja.AttackTarget) {
			previousAttackTarget = ninja.AttackTarget;	
		}
	}
}
