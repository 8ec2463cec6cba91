/*
 * Attaches the sibling Mover to a Roller when it collides with a child of that Roller. A collision
 * with anything else detaches it from its current rotating platform.
 */
using UnityEngine;

public class CogCollisions : MonoBehaviour
{
    private Mover mover;

    private void Start() {
        mover = GetComponent<Mover>();
    }

    private void OnCollisionEnter2D(Collision2D collision) {
        if(collision.transform.parent) {
            // Hits on the platform already being ridden are ignored, so its own parts never cause
            // a detach.
            if(collision.transform.parent == mover.RotatingPlatform)
                return;

            var roller = collision.transform.parent.GetComponent<Roller>();

            if(roller) {
                mover.EnterRotatingPlatform(roller);
                return;
            }
        }

        // Parentless colliders also reach this detach.
        if(mover.RotatingPlatform)
            mover.ExitFromRotatingPlatform();
    }
}
