/*
 * Turns dust emission off while the map piece hider is opening, and on in every other state.
 */
using UnityEngine;

public class MapDustParticles : MonoBehaviour
{
    public MapPieceHider mapPieceHider;

    private void FixedUpdate()
    {
        GetComponent<ParticleSystem>().enableEmission = mapPieceHider.CurrentState != MapPieceHider.State.opening;
    }
}
