/*
 * A pooled splash effect that fires its Splash animation trigger on wake, clears the trigger 0.1 s
 * later so an unused trigger does not linger, and returns itself to the pool after lifeTime
 * seconds.
 */
using UnityEngine;

public class EnemySplash : Poolable
{
    public Animator animator;
    public float lifeTime = 0.3f;

    public override void WakeUp()
    {
        base.WakeUp();
        animator.SetTrigger("Splash");
        Invoke("ResetSplashTrigger", 0.1f);
        Invoke("ResetForPool", lifeTime);
    }

    private void ResetSplashTrigger()
    {
        animator.ResetTrigger("Splash");
    }
}
