/*
 * Holds a summonable character's sounds and particle systems. ShrineShop pauses the particles when
 * the prize is staged and resumes them from an animation event.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShrineShopCharacter : MonoBehaviour
{
    public List<ParticleSystem> particleSystems;
    public string hitSound;
    public string swingSound;

    public void AddParticleSystem(ParticleSystem particleSystem)
    {
        particleSystems.Add(particleSystem);
    }

    /// <summary>
    /// Pause freezes existing particles in place rather than clearing them.
    /// </summary>
    public void StopEmission()
    {
        for (int i = 0; i < particleSystems.Count; i++)
        {
            particleSystems[i].Pause();
        }
    }

    public void EnableEmission()
    {
        for (int i = 0; i < particleSystems.Count; i++)
        {
            particleSystems[i].Play();
        }
    }

}
