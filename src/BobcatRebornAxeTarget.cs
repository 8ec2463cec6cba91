/*
 * Keeps breakable targets in a static list. The first two targets hit raise their waste movers,
 * and each physics step stretches a waste sprite to follow its mover. A third hit lowers the waste
 * of the listed targets and activates the outro. Every hit plays a sound, disables the colliders,
 * shows the waste mover, splits the target and enables the glow fade.
 */
using UnityEngine;
using System.Collections.Generic;
using Fabric;

public class BobcatRebornAxeTarget : MonoBehaviour
{

    public string damageSound;
    public AlphaFadeIn glowFader;
    public BobcatRebornOutro outro;
    public Collider2D groundCollider;
    public SplitToPieces splitToPieces;
    public PlatformMover wasteMover;
    public Transform wasteTransform;
    public Transform wastePixel;

    private bool activated;
    private float previousY;
    private float wastePixelScaleFactor;
    private static List<BobcatRebornAxeTarget> axeTargets;

    void Awake()
    {
        axeTargets = new List<BobcatRebornAxeTarget>();
    }

    void FixedUpdate()
    {

        if (!activated)
        {
            return;
        }

        // delta is how far the waste mover rose since the last step. With a wastePixel y scale of
        // 4, the factor is 25, so a 0.1 rise adds 2.5 to the y scale and moves the sprite down
        // 0.05.
        float delta = -previousY + wasteMover.transform.position.y;
        wasteTransform.localScale += Vector3.up * delta * wastePixelScaleFactor;
        wasteTransform.position -= Vector3.up * delta * 0.5f;

        previousY = wasteMover.transform.position.y;
    }

    public void Activate()
    {
        SoundManager.PlayParentedSound(damageSound, gameObject);

        if (groundCollider)
        {
            groundCollider.enabled = false;
        }
        GetComponent<Collider2D>().enabled = false;
        wasteMover.gameObject.SetActive(true);
        splitToPieces.Activate();
        glowFader.enabled = true;

        // With two targets already listed, this hit ends the sequence instead of adding itself to
        // the list.
        if (axeTargets.Count > 1)
        {
            for (int i = 0; i < axeTargets.Count; i++)
            {
                axeTargets[i].LowerWaste();
            }
            Disable();
        }
        else
        {
            axeTargets.Add(this);
            wasteMover.ActivateOpen();
            activated = true;
            // Sets the baseline for the first delta; without it the first step would measure from
            // 0 and make the scale jump.
            previousY = wasteMover.transform.position.y;
            wastePixelScaleFactor = 100f / wastePixel.transform.localScale.y;
        }
    }

    public void LowerWaste()
    {
        wasteMover.ActivateClose();
        Disable();
    }

    void Disable()
    {
        if (outro)
        {
            outro.Activate();
        }
    }

}
