/*
 * Only carries the dontWalk flag and has no behaviour of its own.
 */
using UnityEngine;

public class PatrollingEnemyWalkStopper : MonoBehaviour
{
    public bool dontWalk;
}
