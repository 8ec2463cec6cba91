/*
 * Spawns one chasing waste on its first enabled frame and arms the waste trigger with it. It then
 * stays disabled until a checkpoint reset re-enables it.
 */
using UnityEngine;

public class ChasingWastePooler : Pooler, ResettableForCheckpoint
{
    public ChasingWasteTrigger wasteTrigger;

    void Update()
    {
        SpawnWaste();
        enabled = false;
    }

    void SpawnWaste()
    {
        var chasingWaste = SpawnFromPool().GetComponent<ChasingWaste>();
        wasteTrigger.RegisterWaste(chasingWaste);
    }

    public void ResetForCheckpoint()
    {
        enabled = true;
    }
}
