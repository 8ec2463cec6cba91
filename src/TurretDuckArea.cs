/*
 * Reports whether the ninja is inside this trigger. Each stay event sets the flag and restarts a
 * 0.2 s timer that clears it, so the flag drops 0.2 s after the last contact rather than on an
 * exit event.
 */
using UnityEngine;

public class TurretDuckArea : MonoBehaviour
{
    private bool occupied;

    public bool Occupied { get { return occupied; } }

    private void OnTriggerStay2D(Collider2D other)
    {
        Ninja ninja = other.GetComponent<Ninja>();

        if (!ninja)
            return;

        occupied = true;

        CancelInvoke("Deoccupy");
        Invoke("Deoccupy", 0.2f);
    }

    private void Deoccupy()
    {
        occupied = false;
    }

    private void OnDrawGizmos()
    {
        if (!transform.parent)
            return;

        Gizmos.color = Color.green;
        Gizmos.DrawLine(transform.position, transform.parent.position);
    }

    public void ResetForPool()
    {
        occupied = false;
    }
}
