/*
 * Holds at most one pooled SpikeCone reference at a time. SpawnDrop takes a cone from the pool and
 * attaches it to dropParent with its spike collider off. ReleaseDrop flings it along the head's
 * right axis, DropDrop lets it fall with a delayed collider, and DestroyDrop returns it to the
 * pool. Each of these three clears the reference and does nothing when none is held.
 */
using UnityEngine;

public class BirdDropSpawner : Pooler
{
    public Transform dropParent;
    public Transform head;
    public float dropForce;
    /// <summary>
    /// A value of zero or less leaves the cone's own lifetime unchanged on release.
    /// </summary>
    public float dropLifeTime = -1;

    SpikeCone spawn;

    public void SpawnDrop()
    {
        spawn = SpawnFromPool().GetComponent<SpikeCone>();
        spawn.transform.parent = dropParent;
        spawn.transform.position = dropParent.position;
        spawn.transform.rotation = dropParent.rotation;
        spawn.transform.localScale = Vector3.one;
        // The spike collider stays off while the cone hangs from the bird.
        spawn.spikes.GetComponent<Collider2D>().enabled = false;
    }

    public void ReleaseDrop()
    {
        if (!spawn)
        {
            return;
        }
        spawn.transform.parent = null;
        // Making the body non-kinematic lets physics take over once it is detached.
        spawn.GetComponent<Rigidbody2D>().isKinematic = false;
        Helpers.AddImpulseForce(spawn.GetComponent<Rigidbody2D>(), head.right * dropForce);
        spawn.spikes.GetComponent<Collider2D>().enabled = true;
        if (dropLifeTime > 0)
        {
            spawn.ResetDeath(dropLifeTime);
        }
        spawn = null;
    }

    public void DestroyDrop()
    {
        if (!spawn)
        {
            return;
        }
        spawn.ResetForPool();

        spawn = null;
    }

    public void DropDrop(bool fadeImmediately = false)
    {
        if (!spawn)
        {
            return;
        }
        spawn.transform.parent = null;
        spawn.GetComponent<Rigidbody2D>().isKinematic = false;
		// The collider comes on only after the cone's configured delay, not at the moment it
		// falls.
		spawn.EnableSpikesColliderWithDelay ();
        if (fadeImmediately) {
            spawn.Die ();
        }
        spawn = null;
    }
}
