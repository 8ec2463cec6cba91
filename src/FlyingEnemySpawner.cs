/*
 * Configures each PatrollingFlyer after the base spawn. For each axis, the spawner's CurveTicker
 * curve, timeScale and moveScale are copied when its curve has keys; otherwise the prefab's values
 * are written back. Either way, earlier motion settings on the instance are overwritten. The start
 * position is then optionally randomized, and spiritCount is overridden only when it is not -1.
 * The Activate and Deactivate signals switch the activated flag.
 */
using UnityEngine;

public class FlyingEnemySpawner : Spawner 
{
	public bool randomizeStartPosition = true;
	public CurveTicker xMotion;
	public CurveTicker yMotion;
	public int spiritCount = -1;

	public override Enemy Spawn ()
	{
		Enemy enemy = base.Spawn();
		
		PatrollingFlyer prefabFlyer = poolPrefab.GetComponent<PatrollingFlyer>();
		PatrollingFlyer flyer = enemy.GetComponent<PatrollingFlyer>();
		
		// A curve with no keys counts as unset, so the prefab's motion is used for that axis.
		if(xMotion.curve.keys != null && xMotion.curve.keys.Length > 0)
		{
			flyer.xMotion.curve = xMotion.curve;
			flyer.xMotion.timeScale = xMotion.timeScale;
			flyer.xMotion.moveScale = xMotion.moveScale;
		}
		else
		{
			flyer.xMotion.curve = prefabFlyer.xMotion.curve;
			flyer.xMotion.timeScale = prefabFlyer.xMotion.timeScale;
			flyer.xMotion.moveScale = prefabFlyer.xMotion.moveScale;
		}
		if(yMotion.curve.keys != null && yMotion.curve.keys.Length > 0)
		{
			flyer.yMotion.curve = yMotion.curve;
			flyer.yMotion.timeScale = yMotion.timeScale;
			flyer.yMotion.moveScale = yMotion.moveScale;
		}
		else
		{
			flyer.yMotion.curve = prefabFlyer.yMotion.curve;
			flyer.yMotion.timeScale = prefabFlyer.yMotion.timeScale;
			flyer.yMotion.moveScale = prefabFlyer.yMotion.moveScale;
		}
		
		if(randomizeStartPosition)
			flyer.RandomizeStartPosition();
		
		// -1 (or less) keeps the flyer's own spiritCount; 0 sets it to none.
		if(spiritCount > -1)
			flyer.spiritCount = spiritCount;

		return enemy;
	}
	
	[Signal]
	void Activate() { activated = true; }
	
	[Signal]
	void Deactivate() { activated = false; }
}
