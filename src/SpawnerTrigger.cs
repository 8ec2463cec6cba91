/*
 * On any 2D trigger entry, calls Spawn on every listed spawner directly, bypassing timers, range
 * checks and maxSpawns.
 */
using UnityEngine;

public class SpawnerTrigger : MonoBehaviour 
{
    public Spawner[] spawners;
    public bool oneShot = true;

    protected virtual void OnTriggerEnter2D(Collider2D other)
    {
        if (oneShot)
        {
            GetComponent<Collider2D>().enabled = false;
        }

        for (int i = 0; i < spawners.Length; i++)
        {
            spawners[i].Spawn();
        }
    }
}
