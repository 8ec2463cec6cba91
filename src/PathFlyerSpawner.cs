/*
 * Sends each spawned PathFlyer along the shared path by calling Embark right after the base spawn.
 */
using UnityEngine;

public class PathFlyerSpawner : Spawner 
{
	public ClimberPath path;

	public override Enemy Spawn ()
	{
		Enemy enemy = base.Spawn();
		
		PathFlyer flyer = enemy.GetComponent<PathFlyer>();
		flyer.Embark(path);
		return enemy;
	}

}
