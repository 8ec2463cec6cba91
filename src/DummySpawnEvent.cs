/*
 * Offers a Spawn method that does nothing when called.
 */
using UnityEngine;

public class DummySpawnEvent : MonoBehaviour
{
    public void Spawn()
    {
    }
}
