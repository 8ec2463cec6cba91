/*
 * Per-stop settings a Bird reads on arrival; a dropLifeTime of zero or less keeps the cone's
 * default lifetime.
 */
using UnityEngine;

public class BirdTargetPoint : MonoBehaviour
{
    public float dropForce;
    public float idleTime;
    public float dropLifeTime = -1;
}
