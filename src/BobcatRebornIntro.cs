/*
 * Keeps BobcatReborn disabled while it drives the boss to introTarget. On arrival within the
 * mover's stopDistance, it starts braking for a swing, re-enables BobcatReborn and turns itself
 * off.
 */
using UnityEngine;

public class BobcatRebornIntro : MonoBehaviour 
{

    public float introDistanceForAxe;
    public float introIdleTime;
    private float realDistance;
    private float realIdleTime;
    private BobcatReborn bobcatReborn;
    private BobcatMover bobcatMover;
    public Transform introTarget;
    // Use this for initialization
    void Awake()
    {
		bobcatReborn = GetComponent<BobcatReborn>();
        bobcatMover = GetComponent<BobcatMover>();
    	bobcatReborn.enabled = false;
    }

    void FixedUpdate()
    {
        // The mode check stops the arrival handling from running again once braking has begun.
        if (bobcatReborn.mode != BobcatReborn.Mode.brakeForSwing)
        {
            if (bobcatMover.MoveTowards(introTarget.position))
            {
                bobcatReborn.StartBreakingForSwing();
				bobcatReborn.enabled = true;
                enabled = false;
            }
        }
    }

	
}
