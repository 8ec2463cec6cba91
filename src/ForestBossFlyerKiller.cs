/*
 * Stops every listed spawner and hurts the first spawn of each one that has spawns, skipping empty
 * spawners.
 */
using UnityEngine;


public class ForestBossFlyerKiller : MonoBehaviour {
	public FlyingEnemySpawner[] spawners;

	public void KillAllFlyers()
	{
		for (int i = 0; i < spawners.Length; i++) {
			FlyingEnemySpawner spawner = spawners[i];
			spawner.enabled =false;
			if (spawner.NoSpawns) {
				continue;
			}

			spawner.Spawns[0].Hurt (0,false,false);
		}
	}
}
