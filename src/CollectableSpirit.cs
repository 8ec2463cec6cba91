/*
 * Turns the base spirit's drift state into a wait: the spirit holds still until the ninja comes
 * within distanceForLaunch, scaled by SpiritMagnet.MagnetMultiplier, and then flies to it from
 * startSpeed. Whenever it is reset or disappears it tells its spawner to forget it. It goes back
 * to the pool only if it has one; otherwise it is just deactivated.
 */
using UnityEngine;

public class CollectableSpirit : Spirit
{
    public CollectableSpiritSpawner spawner;
    public float distanceForLaunch;
    public Animator animator;

    private float? trailRendererTime;

    public bool skipStart;

    private void Start()
    {
        if (skipStart)
            return;
        // Integer Random.Range gives 0 to 1999. Running at that speed for 0.1 s puts each spirit's
        // animation at a different point, and ResetAnimator then restores normal speed.
        animator.speed = Random.Range(0, 2000);
        Invoke("ResetAnimator", 0.1f);
    }

    private void ResetAnimator()
    {
        animator.speed = 1;
    }

    public override void ResetForPool()
    {
        if (spawner)
            spawner.RemoveSpirit(this);

        if (pool)
        {
            trailRenderer.enabled = false;
            base.ResetForPool();
        }
        else
            gameObject.SetActive(false);
    }

    protected override void HandleFlyAway()
    {
        // Example: with distanceForLaunch 3 and a magnet multiplier of 2, the spirit launches once
        // the ninja is within 6 units. It does not move before that, because this override never
        // calls Move.
        if (Vector3.Distance(ninja.transform.position, transform.position) <= distanceForLaunch * SpiritMagnet.MagnetMultiplier)
        {
            speed = startSpeed;
            state = State.flyToNinja;
        }
    }

    protected override void HandleFlyToNinja()
    {
        // With no ninja the spirit just waits, where the base method would send it back to the
        // pool.
        if (!ninja)
            return;
        base.HandleFlyToNinja();
    }

    private void OnDrawGizmos()
    {
        Gizmos.DrawWireSphere(transform.position, distanceForLaunch);
    }

    public override void WakeUp()
    {
        // The nullable field is filled on the first wake only, so it keeps the authored trail time
        // across pool cycles, since the next line zeroes that time.
        if (trailRendererTime == null)
            trailRendererTime = trailRenderer.time;
        trailRenderer.time = 0;

        ResetTrailrendererTime();
        trailRenderer.enabled = true;
        base.WakeUp();
    }

    private void ResetTrailrendererTime()
    {
        trailRenderer.time = trailRendererTime.Value;
    }

    protected override void Disappear()
    {
        // Runs after the base call, which already returns the spirit to the pool.
        base.Disappear();
        if (spawner)
            spawner.RemoveSpirit(this);
    }
}
