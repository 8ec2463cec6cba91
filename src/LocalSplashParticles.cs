/*
 * An empty Awake override keeps this object from registering as the shared instance that
 * SplashParticles.Splash uses.
 */
using UnityEngine;

public class LocalSplashParticles : SplashParticles
{
    protected override void Awake()
    {
    }
}
