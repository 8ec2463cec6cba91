/*
 * Adds a delayed stop sound to collected spirits. Each collection takes the next number from a
 * shared counter. After soundStopDelay the stop event plays only if no spirit has been collected
 * since, so in a quick burst only the last one sends it. The object is renamed to its number, and
 * WakeUp resets that number to 0 and cancels any pending stop.
 */
using UnityEngine;

public class SpiritFromEnemy : Spirit
{
    private static int lastPlayedIndex = 0;

    public string soundStopEvent;
    public float soundStopDelay;
    private int spiritIndex;

    public override void WakeUp()
    {
        base.WakeUp();
        spiritIndex = 0;
        transform.name = spiritIndex.ToString();
        CancelInvoke("StopSound");
    }

    protected override void HandleSound()
    {
        base.HandleSound();
        Invoke("StopSound", soundStopDelay);
        lastPlayedIndex++;
        spiritIndex = lastPlayedIndex;
        transform.name = spiritIndex.ToString();
    }

    private void StopSound()
    {
        if (spiritIndex != lastPlayedIndex)
            return;
        SoundManager.PlayParentedSound(soundStopEvent, gameObject);
    }
}
