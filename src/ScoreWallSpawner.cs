/*
 * Places one score wall with this object's scale and rotation on its first physics step. It then
 * stays disabled until a checkpoint reset.
 */
using UnityEngine;

public class ScoreWallSpawner : Pooler, ResettableForCheckpoint
{
    void FixedUpdate()
    {
        SpawnFromPool();
    }

    override public Poolable SpawnFromPool()
    {
        var retVal = base.SpawnFromPool();
        enabled = false;
        retVal.transform.localScale = transform.localScale;
        retVal.transform.rotation = transform.rotation;
        return retVal;
    }

    public void ResetForCheckpoint()
    {
        enabled = true;
    }
}
