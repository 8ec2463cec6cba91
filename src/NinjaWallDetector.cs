/*
 * Remembers the last collider staying in this trigger and forgets it three physics steps after
 * contact stops, so Obstructed and Wall bridge short gaps.
 */
using UnityEngine;

public class NinjaWallDetector : MonoBehaviour
{

    Collider2D wall;
    int delayCounter;

    static int resetDelayFrames = 3;

    void FixedUpdate()
    {
        if (DelayOver)
            return;

        delayCounter--;

        if (DelayOver)
            wall = null;
    }

    bool DelayOver { get { return delayCounter < 1; } }

    void OnTriggerStay2D(Collider2D other)
    {
        wall = other;
        delayCounter = resetDelayFrames;
    }

    public bool Obstructed { get { return wall; } }

    public Transform Wall { get { return wall ? wall.transform : null; } }
}
