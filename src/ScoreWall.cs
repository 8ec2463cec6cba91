/*
 * A pooled wall that fades its light and spawns score spirits when entered, then returns to the
 * pool after resetTime seconds. The reset restores both light colors captured in Start and puts
 * its split parts back together.
 */
using UnityEngine;

public class ScoreWall : Poolable
{
    public Animator lightAnimator;
    public Splitter splitter;
    public float resetTime = 10;
    Color lightStartColor;
    Color secondaryLightStartColor;
    public SpriteRenderer secondaryLightRenderer;

    void Start()
    {
        lightStartColor = lightAnimator.GetComponent<SpriteRenderer>().color;
        secondaryLightStartColor = secondaryLightRenderer.color;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        lightAnimator.SetTrigger("Fade");
        Invoke("ResetForPool", resetTime);
        ScoreWallSpiritSpawner.SpawnSpirits();
    }

    public override void ResetForPool()
    {
        splitter.ResetParts();
        lightAnimator.GetComponent<SpriteRenderer>().color = lightStartColor;
        secondaryLightRenderer.color = secondaryLightStartColor;
        base.ResetForPool();
    }
}
