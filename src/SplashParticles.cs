/*
 * A scene-wide splash effect reached through the static Splash method, which uses the instance
 * whose Awake ran most recently. Each splash moves the emitter to the given position and rotation,
 * emits a random number of particles, and plays the sound event from the next object in
 * soundParents. The sound objects are used in turn, so back-to-back splashes use different ones.
 */
using UnityEngine;

public class SplashParticles : MonoBehaviour
{
    private static SplashParticles instance;

    public string soundEvent;
    public int minParticles;
    public int maxParticles;

    public ParticleSystem particles;
    public GameObject[] soundParents;
    private int soundParentIndex;

    protected virtual void Awake()
    {
        instance = this;
    }

    public static void Splash(Vector3 position, Quaternion rotation)
    {
        if (!instance)
        {
            Debug.LogWarning("Splash called, but no splash particle object in scene.");
            return;
        }

        instance.CreateSplash(position, rotation);
    }

    public void CreateSplash(Vector3 position, Quaternion rotation)
    {
        transform.position = position;
        transform.rotation = rotation;

        // Integer Random.Range leaves out the maximum; min 5 and max 10 emit 5 to 9 particles.
        particles.Emit(Random.Range(minParticles, maxParticles));

        GameObject soundParent = soundParents[soundParentIndex];

        soundParent.transform.position = position;

        SoundManager.PlayParentedSound(soundEvent, soundParent);

        soundParentIndex++;

        if (soundParentIndex >= soundParents.Length)
            soundParentIndex = 0;
    }
}
