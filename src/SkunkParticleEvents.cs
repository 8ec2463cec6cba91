/*
 * Drives two particle systems with two bursts each. firstBurst and secondFirstBurst emit at once.
 * secondBurst follows after firstDelay, and secondSecondBurst after secondParticlesDelayTwo, each
 * scheduled by FireParticles.
 */
using UnityEngine;

public class SkunkParticleEvents : MonoBehaviour
{
    public ParticleSystem firstParticles;
    public int firstBurst;
    public int secondBurst;
    public float firstDelay;

    public ParticleSystem secondParticles;
    public float secondParticlesDelayTwo;
    public int secondFirstBurst;
    public int secondSecondBurst;

    public void FireParticles()
    {
        firstParticles.Emit(firstBurst);
        Invoke("FireSecondParticles", firstDelay);

        FireThirdParticles();
        Invoke("FireFourthParticles", secondParticlesDelayTwo);
    }

    void FireSecondParticles()
    {
        firstParticles.Emit(secondBurst);
    }

    void FireThirdParticles()
    {
        secondParticles.Emit(secondFirstBurst);
    }

    void FireFourthParticles()
    {
        secondParticles.Emit(secondSecondBurst);
    }
}
