/*
 * Tracks the transform the object stands on through trigger callbacks. A stay event records the
 * touching collider, and leaving it or having its collider disabled clears it; Grounded is true
 * while one is held. When a newly recorded floor's parent carries a Roller, the Mover on this
 * object's parent is told it entered that rotating platform.
 */
using UnityEngine;

public class FloorDetector : MonoBehaviour
{
    private Transform floor;

    public bool registerRotatingPlatforms = true;

    public Transform Floor { get { return floor; } }

    public bool Grounded
    {
        get
        {
            return floor;
        }
    }

    public Vector3 FloorRight
    {
        get
        {
            if (!floor)
                return Vector3.zero;

            // Flips the floor's right vector so its x is never negative; for example, a floor
            // turned 180° gives (1,0,0) instead of (-1,0,0).
            return floor.right.x >= 0 ? floor.right : -floor.right;
        }
    }

    private void FixedUpdate()
    {
        // Clears a floor whose collider was switched off, so Grounded drops without depending on
        // an exit callback.
        if(floor && !floor.GetComponent<Collider2D>().enabled)
            floor = null;
    }

    private void OnTriggerStay2D(Collider2D other)
    {
        // The early return for the current floor limits the platform check to once per new floor,
        // not every physics step.
        if (other.transform == floor)
            return;

        floor = other.transform;
        CheckRotatingPlatform(other);
    }

    private void CheckRotatingPlatform(Collider2D other)
    {
        if (!registerRotatingPlatforms || !other.transform.parent)
            return;

        Roller rotatingPlatform = other.transform.parent.GetComponent<Roller>();

        if (rotatingPlatform)
            transform.parent.GetComponent<Mover>().EnterRotatingPlatform(rotatingPlatform.GetComponent<Roller>());
    }

    private void OnTriggerExit2D(Collider2D other)
    {
        // Only leaving the current floor clears it; exits from other overlapping colliders are
        // ignored.
        if(other.transform == floor)
            floor = null;
    }

    public void ResetFloor()
    {
        floor = null;
    }

    private void OnDrawGizmos()
    {
        if (!floor)
            return;
        Debug.DrawLine(transform.position, floor.position, Color.red);
    }
}
