/*
 * A body part that just hides when activated, reappears when reset, and never spins or fades.
 */
using UnityEngine;

public class BlurryBodyPart : BodyPart
{
    public override void Activate()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Empty, so the base spinning and fading never run.
    /// </summary>
    protected override void FixedUpdate() {}

    public override void ResetPart()
    {
        gameObject.SetActive(true);
        base.ResetPart();
    }
}
