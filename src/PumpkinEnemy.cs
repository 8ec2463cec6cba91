/*
 * Grants spirits that grow with the current combo, using the base count plus the combo minus one,
 * capped at 8. For example, base 3 with combo 4 gives 6.
 */
using UnityEngine;

public class PumpkinEnemy : PatrollingFlyer {
	private static int maxSpirits = 8;

	private int baseSpirits;
	private InfiniteScoreManager scoreManager;

	public override void Start () {
		base.Start();

		baseSpirits = spiritCount;
		scoreManager = Camera.main.GetComponent<InfiniteScoreManager>();
	}

	protected override void GrantSpirits () {
		spiritCount = baseSpirits + scoreManager.CurrentCombo - 1;
		if(spiritCount > maxSpirits)spiritCount = maxSpirits;
		base.GrantSpirits();
	}
}
