/*
 * Each spawned enemy gets an optionally scaled walk speed, faces the spawner's horizontal side and
 * has its start delay restarted.
 */
using UnityEngine;

public class TeknoSpawner : AnimatorSpawner
{
    public Transform beam;
    public LayerMask raycastLayer;
    public float walkSpeedMultiplier = -1;

    public override Enemy Spawn()
    {
        Enemy enemy = base.Spawn();

        // Change walking speed
        if (walkSpeedMultiplier > 0)
        {
            Mover control = enemy.GetComponent<Mover>();
            // Scales from the prefab's speed, not the current one, so reused pooled enemies don't
            // compound; e.g. 2 and 3 gives 6.
            control.walkMaxSpeed = poolPrefab.GetComponent<Mover>().walkMaxSpeed * walkSpeedMultiplier;
        }

        // Set direction

        var spawnerDirection = transform.right.x >= 0;
        
        enemy.transform.rotation = Helpers.LookRotation(Vector3.up, spawnerDirection);
        
        enemy.gameObject.GetComponent<TeknoGarrizaStartDelay>().Restart();
        return enemy;
    }

    [Signal]
    private void Activate()
    {
        activated = true;
    }

    [Signal]
    private void Deactivate()
    {
        activated = false;
    }
}
