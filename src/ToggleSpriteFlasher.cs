/*
 * Extends the color flash by swapping sprites: each flash shows flashSprites and hides
 * mainSprites, and each restore swaps them back, before the base class recolors and schedules the
 * next step.
 */
using System.Collections.Generic;
using UnityEngine;

public class ToggleSpriteFlasher : SpriteFlasher
{
    public List<SpriteRenderer> flashSprites;
    public List<SpriteRenderer> mainSprites;

    protected override void Flash()
    {
        ToggleSprites(flashSprites, true);
        ToggleSprites(mainSprites, false);

        base.Flash();
    }

    protected override void RestoreColors()
    {
        ToggleSprites(flashSprites, false);
        ToggleSprites(mainSprites, true);

        base.RestoreColors();
    }

    void ToggleSprites(List<SpriteRenderer> sprites, bool value)
    {
        for(int i = 0; i < sprites.Count; i++)
        {
            sprites[i].enabled = value;
        }
    }
}
