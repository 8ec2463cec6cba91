/*
 * Pooled wrapper for a chasing waste. Returning to the pool also resets its fish spawners. Waking
 * up leaves the waste disabled until a trigger starts it, and reinitializes its stretch and
 * curves.
 */
using UnityEngine;

public class ChasingWastePoolable : Poolable
{
    ChasingWaste chasingWaste;
    public ChasingFishSpawnerPositionSetter[] fishPositionSetters;

    public override void ResetForPool()
    {
        base.ResetForPool();
        for (int i = 0; i < fishPositionSetters.Length; i++) 
        {
            fishPositionSetters[i].ResetForCheckpoint();
        }
    }

    public override void WakeUp()
    {
        base.WakeUp();
        if (!chasingWaste)
        {
            chasingWaste = GetComponent<ChasingWaste>();
        }
        chasingWaste.enabled = false;
        chasingWaste.InitializeScalingWaste();
    }
}
