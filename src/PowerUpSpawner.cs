/*
 * Spawns one pooled power-up when the player comes within distanceForSpawn. It then waits until
 * that object is deactivated and disables itself. ResetForCheckpoint returns any live spawn to the
 * pool and re-arms the spawner.
 */
using UnityEngine;

public class PowerUpSpawner : Pooler, ResettableForCheckpoint {
	public float distanceForSpawn;
	private Ninja ninja;
	private Poolable poolable;

	void Start () {
		ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
	}
	
	void Update () {
		// While a spawn is held, distance is not checked, so no second spawn occurs.
		if(poolable){
			if(!poolable.gameObject.activeSelf){
				poolable = null;
				enabled = false;
			}
			return;
		}

		if(Vector3.Distance(transform.position, ninja.transform.position) > distanceForSpawn) return;

		poolable = SpawnFromPool();
	}

    public void ResetForCheckpoint(){
		if(poolable){
			poolable.ResetForPool();
            poolable = null;
		}
        enabled = true;
    }
}
