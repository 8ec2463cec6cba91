/*
 * On activation, shows target only when the generated piece count is in the half-open range from
 * minProgress to maxProgress. For example, 0 and 5 show it for counts 0 through 4.
 */
using UnityEngine;

public class ProgressLevelElement : LevelElement {
	public int minProgress, maxProgress = int.MaxValue;
	public GameObject target;

	private LevelGenerator levelGenerator;

	void Awake () {
		levelGenerator = GameObject.FindGameObjectWithTag("Level Generator").GetComponent<LevelGenerator>();
	}
	
	public override void Activate () {
		bool cond = levelGenerator.GeneratedPieceCount >= minProgress && levelGenerator.GeneratedPieceCount < maxProgress;
		target.SetActive(cond);
	}
}
