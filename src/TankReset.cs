/*
 * On checkpoint reset, stops the tank's rigidbody, restores its Start pose, fires the stop signal,
 * rewinds the alpha fade, makes the armor opaque and re-enables the inside shower.
 */
using UnityEngine;

public class TankReset : MonoBehaviour, ResettableForCheckpoint
{
    public SpriteRenderer armor;
    public TankDriver tankDriver;
    public AlphaFader alphaFader;

    private Vector3 startPosition;

    private Quaternion startRotation;

    public Signal tankStopSignal;

    public TankInsideShower tankInsideShower;

    void Start()
    {
        startPosition = transform.position;
        startRotation = transform.rotation;
    }


    public void ResetForCheckpoint()
    {
        GetComponent<Rigidbody2D>().velocity = Vector2.zero;
        GetComponent<Rigidbody2D>().angularVelocity = 0f;

        transform.position = startPosition;

        transform.rotation = startRotation;

        tankStopSignal.Invoke();

        alphaFader.alphaMotion.ResetMotion();

        // Only alpha changes; the armor's tint is kept.
        armor.color = new Color(armor.color.r, armor.color.g, armor.color.b, 1f);

        tankInsideShower.enabled = true;
    }
}
