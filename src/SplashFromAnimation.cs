/*
 * Spawns a splash at the target transform's position and rotation through SplashParticles.
 */
using UnityEngine;

public class SplashFromAnimation : MonoBehaviour
{
    public Transform target;

    public void Splash ()
    {
        SplashParticles.Splash(target.position, target.rotation);
    }
}
