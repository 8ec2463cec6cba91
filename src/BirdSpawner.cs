/*
 * Configures each Bird from the base Spawner: it shares this spawner's movementPoints list and
 * copies the prefab's model and head rotations. Initialize is called last, so it sees the new
 * shootInterval. Awake replaces activationDistance with activeDistance.
 */
using UnityEngine;
using System.Collections.Generic;

public class BirdSpawner : Spawner 
{
	public float shootInterval = -1f;
	public float activeDistance = 30f;
	public List<BirdTargetPoint> movementPoints;
	public Transform movementPointsParent;
	Bird birdPrefab;

	void Awake()
	{
		birdPrefab = poolPrefab.GetComponent<Bird>();
		
		activationDistance = activeDistance;
	}

	public override Enemy Spawn ()
	{
		Enemy enemy = base.Spawn();
		Bird bird = enemy.GetComponent<Bird>();
		
		bird.movementPoints = movementPoints;
		bird.Model.rotation = birdPrefab.Model.rotation;
		bird.head.rotation = birdPrefab.head.rotation;
		
		bird.shootInterval = shootInterval;
		bird.Initialize();
		return enemy;
	}
}
