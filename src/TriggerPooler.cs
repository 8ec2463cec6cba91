/*
 * Spawns an object from its pool spawnDelay seconds after a collider enters the trigger, then
 * moves it to spawnPosition if one is set.
 */
using UnityEngine;

public class TriggerPooler : Pooler
{
    public Transform spawnPosition;
    
    public string counterPartName = string.Empty;

    public float spawnDelay = 0.1f;

    private void OnTriggerEnter2D(Collider2D other)
    {
        // An empty counterPartName accepts every collider; otherwise the name must match exactly.
        if (counterPartName.Length > 0 && other.name != counterPartName)
            return;
        Invoke("Spawn", spawnDelay);
    }

    private void Spawn()
    {
        Poolable poolable = SpawnFromPool();
        if(spawnPosition)
            poolable.transform.position = spawnPosition.position;
    }
}
