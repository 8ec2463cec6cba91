/*
 * Each activation sets the mover's time and move scales to their original values plus a uniform
 * random offset within the configured variation.
 */
using UnityEngine;

public class PlatformMoverRandomizer : LevelElement {
	private PlatformMover platformMover;

	public float timeScaleVariation, moveScaleVariation;

	private float baseTimeScale;
	private float baseMoveScale;

	public override void Activate () {
		// The first activation caches the untouched scales, so later rolls vary around the
		// originals instead of drifting; base 1 with variation 0.2 always gives 0.8 to 1.2.
		if(!platformMover){
			platformMover = GetComponent<PlatformMover>();
			baseTimeScale = platformMover.motion.timeScale;
			baseMoveScale = platformMover.motion.moveScale;
		}

		platformMover.motion.timeScale = baseTimeScale + Random.Range(-timeScaleVariation, timeScaleVariation);
		platformMover.motion.moveScale = baseMoveScale + Random.Range(-moveScaleVariation, moveScaleVariation);
	}
}
