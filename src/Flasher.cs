/*
 * Makes a set of sprites flash by setting the _FlashAmount float on each sprite's material.
 * StartFlashing loads the count and then alternates Flash (set to flashValue) and ReturnFromFlash
 * (set to 0) through Invoke, each step flashInterval seconds apart, until the count runs out.
 */
using UnityEngine;
using System.Collections.Generic;

public class Flasher : MonoBehaviour
{
    public Material flashMaterial;
    public List<SpriteRenderer> spriteRenderers;
    public float flashInterval = 0.25f;
    public float flashCount = 5;
    public float flashValue;

    private float flashes;

    /// <summary>
    /// Each physics step pushes flashValue to every renderer while a flash is on, and 0 between
    /// flashes.
    /// </summary>
    protected void FixedUpdate()
    {
        SetFlashAmount(IsInvoking("ReturnFromFlash") ? flashValue : 0);
    }

    public void SetFlashAmount(float value)
    {
        for (int i = 0; i < spriteRenderers.Count; i++)
        {
            SpriteRenderer spriteRenderer = spriteRenderers[i];

            // Renderers with no material are skipped, not treated as an error.
            if (spriteRenderer.material)
                spriteRenderer.material.SetFloat("_FlashAmount", value);
        }
    }

    public void StartFlashing()
    {
        flashes = flashCount;
        Flash();
    }

    private void Flash()
    {
        // Counts down before showing, so flashCount 5 gives five on-pulses. After the fifth,
        // flashes is 0 and ReturnFromFlash schedules nothing more.
        flashes--;
        SetFlashAmount(flashValue);
        Invoke("ReturnFromFlash", flashInterval);
    }

    private void ReturnFromFlash()
    {
        SetFlashAmount(0);
        if (flashes > 0)
            Invoke("Flash", flashInterval);
    }
}
