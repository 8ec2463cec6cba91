/*
 * Breaks an object into pieces when a trigger enters it, when the ActivateSplitting signal fires,
 * or when Split is called: it may shake the main camera, plays a sound parented to this object,
 * activates the SplitToPieces and switches off its own collider plus two optional extra ones.
 * ResetParts restores the body parts and re-enables those colliders.
 */
using System;
using UnityEngine;

public class Splitter : MonoBehaviour
{
	void OnTriggerEnter2D(Collider2D other)
    {
		// Null or empty counterPartName accepts any collider; otherwise the other object's name
		// must match exactly.
		if(counterPartName != null && counterPartName.Length > 0 && !counterPartName.Equals(other.name))
			return;
		Split ();
	}

	public float shakeAmount;
	public float shakeTime;

    public string sound;

    public SplitToPieces splitToPieces;

    public string counterPartName;

    public Collider2D disableCollider;

    public Collider2D otherDisableCollider;

    [Signal]
    void ActivateSplitting()
	{
        Split();
	}

    public void Split()
    {
        if(shakeAmount > 0f)
            Camera.main.GetComponent<CameraFollow>().Shake(shakeAmount, shakeTime);

        SoundManager.PlayParentedSound(sound, gameObject);

        splitToPieces.Activate(0f);

        // With colliders off, the trigger cannot fire Split again while broken.
        if(GetComponent<Collider2D>())
            GetComponent<Collider2D>().enabled = false;
        if(disableCollider)
            disableCollider.enabled = false;
        if(otherDisableCollider)
            otherDisableCollider.enabled = false;
    }

    public void ResetParts()
    {
        splitToPieces.ResetBodyParts();

        if(GetComponent<Collider2D>())
            GetComponent<Collider2D>().enabled = true;
        if(disableCollider)
            disableCollider.enabled = true;
        if(otherDisableCollider)
            otherDisableCollider.enabled = true;
    }
}
