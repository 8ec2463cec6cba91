/*
 * Keeps asking the parent's Mover to enter the Roller that owns any collider staying in this
 * trigger. EnterRotatingPlatform ignores the current roller and the forbidden one, so the repeated
 * calls each step do not restart the ride.
 */
using UnityEngine;

public class CogTrigger : MonoBehaviour
{
    private Mover mover;

    private void Start() {
        mover = transform.parent.GetComponent<Mover>();
    }

    private void OnTriggerStay2D(Collider2D other) {
        var roller = ParentRoller(other);

        if(roller) {
            mover.EnterRotatingPlatform(roller);
        }
    }

    /// <summary>
    /// Returns null for a collider with no parent or whose parent has no Roller.
    /// </summary>
    private Roller ParentRoller(Collider2D target) {
        if(!target.transform.parent)
            return null;

        return target.transform.parent.GetComponent<Roller>();
    }
}
