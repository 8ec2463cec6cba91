/*
 * Spawner whose spawns become turrets: each gets the shared aiming areas, angle limits, initial
 * aim from rotator and parentObject as parent, which Awake also makes the spawner's parent.
 */
using UnityEngine;

public class TurretDuckSpawner : Spawner 
{
    public TurretDuckArea[] turretDuckAreas;
    public float minAngle;
    public float maxAngle;
    public Transform rotator;
    public Transform parentObject;

    void Awake()
    {
        transform.parent = parentObject;
    }

    public override Enemy Spawn()
    {
        Enemy enemy = base.Spawn();
        TurretDuck turret = enemy.GetComponent<TurretDuck>();
        turret.turretAreas = turretDuckAreas;
        turret.minAngle = minAngle;
        turret.maxAngle = maxAngle;
        turret.RotateAim(rotator.rotation);
        turret.transform.parent = parentObject;
        return enemy;
    }

    public override void OnDrawGizmos()
    {
        if (!rotator)
            return;

        Gizmos.color = Color.magenta;
        // Two lines meeting two units along rotator.right form a chevron showing its aim.
        Gizmos.DrawLine(rotator.position + rotator.up + rotator.right, rotator.position + rotator.right * 2);
        Gizmos.DrawLine(rotator.position - rotator.up + rotator.right, rotator.position + rotator.right * 2);
        base.OnDrawGizmos();
    }
}
