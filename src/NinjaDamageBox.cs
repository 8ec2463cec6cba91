/*
 * Hits any Ninja entering this trigger with a splitting kill, naming alternateCameraTarget or else
 * the parent as the killer, and plays the sound only if the hit killed.
 */
using UnityEngine;

public class NinjaDamageBox : MonoBehaviour
{
    public string sound;
    public Transform alternateCameraTarget;

    void OnTriggerEnter2D(Collider2D other)
    {
        var killed = other.GetComponent<Ninja>();
        if (!killed)
            return;

        Transform target = alternateCameraTarget ? alternateCameraTarget : transform.parent;
        bool died = killed.TakeDamage(target,true);
        if (!died)
            return;

        SoundManager.PlaySound(sound);

    }
}
