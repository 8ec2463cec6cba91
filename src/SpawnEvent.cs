/*
 * In Start, finds the first Spawner on this object's parent or under it, and forwards each Spawn
 * call to that Spawner.
 */
using UnityEngine;

public class SpawnEvent : MonoBehaviour 
{
	Spawner spawner;

	void Start()
	{
		spawner = transform.parent.GetComponentInChildren<Spawner>();
	}

	public void Spawn()
	{
		spawner.Spawn();
	}
}
