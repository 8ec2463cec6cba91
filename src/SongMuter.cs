/*
 * Keyboard shortcuts: one key toggles the song's static mute flag, and another toggles sound
 * effects.
 */
using UnityEngine;

public class SongMuter : MonoBehaviour
{
    public KeyCode muteSongKey = KeyCode.S;
    public KeyCode muteFXKey = KeyCode.F;

    void Update()
    {
        if (Input.GetKeyDown(muteSongKey))
        {
            Song.mute = !Song.mute;
        }
        if (Input.GetKeyDown(muteFXKey))
        {
            // Sound effects have no toggle call, so the current state picks the opposite call.
            if (SoundManager.SoundEffectsMuted)
            {
                SoundManager.UnmuteSoundEffects();
            }
            else
            {
                SoundManager.MuteSoundEffects();
            }
        }
    }
}
