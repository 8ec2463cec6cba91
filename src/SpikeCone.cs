/*
 * A pooled spike drop. WakeUp restores both sprites' alpha, re-enables the spikes and schedules
 * Die after lifeTime. Die hides the spikes and starts a fade in FixedUpdate. Once the main sprite
 * reaches zero alpha, the cone goes back to its pool or, without a pool, deactivates. Every
 * physics step also eases the scale toward targetScale. ResetDeath replaces the pending Die, and
 * EnableSpikesColliderWithDelay turns the spike collider on later.
 */
using UnityEngine;

public class SpikeCone : Poolable
{
    public bool fadeOnAwake;

    public float lifeTime = 5;
    public float fadeSpeed = 1;
    public float targetScale = 0.8f;
    public float scaleSpeed = 1;

    /// <summary>
    /// Delay used by EnableSpikesColliderWithDelay, which the bird's spawner calls when it lets a
    /// cone fall.
    /// </summary>
    public float spikesColliderEnableDelayWhenBirdDies = 1;

    public SpriteRenderer sprite;
    public SpriteRenderer glowSprite;

    public Spikes spikes;

    /// <summary>
    /// Alphas saved in Awake, so every WakeUp restores the cone to full visibility.
    /// </summary>
    float startAlpha;
    float glowStartAlpha;

    bool dying;

    void Awake()
    {
        startAlpha = sprite.color.a;
        glowStartAlpha = glowSprite.color.a;
        // Lets a cone placed in a scene, rather than spawned from a pool, start its own lifetime.
        if (fadeOnAwake)
        {
            WakeUp();
        }
    }

    public override void WakeUp()
    {
        base.WakeUp();

        Invoke("Die", lifeTime);

        dying = false;
        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, startAlpha);
        glowSprite.color = new Color(glowSprite.color.r, glowSprite.color.g, glowSprite.color.b, glowStartAlpha);
        spikes.gameObject.SetActive(true);
    }

    public void ResetDeath(float time)
    {
        CancelInvoke("Die");
        // Cancelling first ensures only the new time applies; for example, a release with
        // dropLifeTime 2 makes the cone die 2 s later, whatever lifeTime was left.
        Invoke("Die", time);
    }

    public void Die()
    {
        dying = true;
        spikes.gameObject.SetActive(false);
    }

    void FixedUpdate()
    {
        // A Lerp by a fraction per step approaches targetScale without overshoot; scaleSpeed 1 at
        // 0.02 s closes 2% of the remaining gap each step.
        transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * targetScale, scaleSpeed * Time.fixedDeltaTime);

        if (!dying)
        {
            return;
        }

        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, sprite.color.a - fadeSpeed * Time.fixedDeltaTime);
        glowSprite.color = new Color(glowSprite.color.r, glowSprite.color.g, glowSprite.color.b, glowSprite.color.a - fadeSpeed * Time.fixedDeltaTime);
        // Only the main sprite's alpha ends the fade; the glow fades at the same rate alongside
        // it.
        if (sprite.color.a <= 0)
        {
            if (pool)
            {
                ResetForPool();
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }

    public override void ResetForPool()
    {
        base.ResetForPool();
        // Clears any pending Die or collider enabling, so a reused cone does not inherit them.
        CancelInvoke();
        transform.parent = null;
        GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        // Stopped and frozen until a spawner attaches and releases it again.
        GetComponent<Rigidbody2D>().isKinematic = true;
    }

    public void EnableSpikesColliderWithDelay() {
        Invoke ("EnableSpikesCollider", spikesColliderEnableDelayWhenBirdDies);
    }

    void EnableSpikesCollider() {
        spikes.GetComponent<Collider2D>().enabled = true;
    }
}
