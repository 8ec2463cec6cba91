/*
 * Spawns pooled boulders at most once per spawnInterval while a collider stays in its trigger. It
 * keeps each boulder so a checkpoint reset can return them all to the pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoulderSpawner : Pooler, ResettableForCheckpoint
{
	List<Poolable> spawns;
	public float spawnInterval;
	bool ninjaInArea;
	bool shouldSpawn = true;

	void Start()
	{
		spawns = new List<Poolable>();
	}

	void Update()
	{
		if (ninjaInArea && shouldSpawn)
		{
			CreateBoulder();
		}
	}

	void CreateBoulder()
	{
		shouldSpawn = false;
		spawns.Add(SpawnFromPool());
		Invoke("EnableSpawning", spawnInterval);
	}

	void OnTriggerStay2D(Collider2D other)
	{
		ninjaInArea = true;
		CancelInvoke("SetNinjaOutOfArea");
		// Presence runs out 0.5 seconds after the last stay callback, so leaving the area stops
		// spawning without an exit handler.
		Invoke("SetNinjaOutOfArea", 0.5f);
	}

	void EnableSpawning()
	{
		shouldSpawn = true;
	}

	void SetNinjaOutOfArea()
	{
		ninjaInArea = false;
	}

	public void ResetForCheckpoint()
	{
		if (spawns != null)
		{
			for (int i = 0; i < spawns.Count; i++)
			{
				spawns[i].ResetForPool();
			}
			spawns.Clear();
		}
		shouldSpawn = true;
		ninjaInArea = false;
		// Cancels pending EnableSpawning and SetNinjaOutOfArea calls so they can't change the
		// reset flags afterwards.
		CancelInvoke();
	}
}
