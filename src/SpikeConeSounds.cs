/*
 * Plays a collision sound only when the speed just before impact reached collisionSpeed. Velocity
 * is sampled each physics step, since by OnCollisionEnter2D the contact may already have changed
 * it.
 */
using UnityEngine;

public class SpikeConeSounds : MonoBehaviour
{
    public string collisionSound;

    public float collisionSpeed;

    Vector2 oldVelocity;

    void FixedUpdate()
    {
        oldVelocity = GetComponent<Rigidbody2D>().velocity;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // For example, with collisionSpeed 3, a hit at speed 2 is silent and a hit at speed 3
        // plays the sound.
        if (oldVelocity.magnitude >= collisionSpeed)
        {
            SoundManager.PlayParentedSound(collisionSound, gameObject);
        }
    }
}
