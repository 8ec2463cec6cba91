/*
 * Flashes a set of sprites by painting them targetColor, then restoring their per-index colors,
 * each phase lasting interval seconds, for flashCount cycles. Flash and RestoreColors schedule
 * each other through Invoke, and the animator is paused meanwhile so it cannot overwrite the
 * colors.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteFlasher : MonoBehaviour
{
    public List<SpriteRenderer> spriteRenderers;
    public List<Color> colors;
    public Color targetColor = Color.white;

    public float interval = 0.1f;
    public int flashCount = 1;

    public Animator animator;

    public bool restoreAnimatorAfterFlashing = true;

    int flashes;

    public void StartFlashing()
    {
        flashes = flashCount;
        Flash();
    }

    protected virtual void Flash()
    {
        if(animator)
            animator.enabled = false;

        for(int i = 0; i < spriteRenderers.Count; i++)
        {
            spriteRenderers[i].color = targetColor;
        }
        Invoke("RestoreColors", interval);
    }

    protected virtual void RestoreColors()
    {
        for(int i = 0; i < spriteRenderers.Count; i++)
        {
            // colors is read at the same index as spriteRenderers, so it needs at least as many
            // entries.
            spriteRenderers[i].color = colors[i];
        }
        flashes--;
        // With flashCount 3, counts 2 and 1 schedule another Flash and 0 ends; a count of zero or
        // less still flashes once.
        if(flashes > 0)
            Invoke("Flash", interval);
        else if(animator && restoreAnimatorAfterFlashing)
            animator.enabled = true;
    }
}
