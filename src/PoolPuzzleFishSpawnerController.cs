/*
 * Each physics step, deactivates all fish spawners and, only if none has a living spawn, activates
 * the one spawner chosen by which pools are filled.
 */
using UnityEngine;

public class PoolPuzzleFishSpawnerController : MonoBehaviour 
{
	public FillablePool[] pools;
	public FishSpawner[] fishSpawners;
	
	private bool LiveFishes
	{
		get
		{
			for (int i = 0; i < fishSpawners.Length; ++i)
			{
				if (!fishSpawners[i].NoSpawns)
					return true;
			}
			
			return false;
		}
	}
		
	/*** MonoBehaviour Messages ***/
	
	void FixedUpdate ()
	{
		for (int i = 0; i < fishSpawners.Length; ++i)
			fishSpawners[i].activated = false;
			
		if (LiveFishes)
			return;
		
		// Checks stop at the first match; pools 2 and 3 filled with pool 1 empty activates spawner
		// 2, not 4 or 3.
		if (pools[0].Filled && pools[1].Filled)
		{
			fishSpawners[0].activated = true;
			return;
		}
		
		if (pools[1].Filled && pools[2].Filled)
		{
			fishSpawners[1].activated = true;
			return;
		}
		
		if (pools[2].Filled && pools[3].Filled)
		{
			fishSpawners[2].activated = true;
			return;
		}
		
		if (pools[3].Filled)
		{
			fishSpawners[4].activated = true;
			return;
		}
		
		if (pools[2].Filled)
		{
			fishSpawners[3].activated = true;
			return;
		}
	}
}
