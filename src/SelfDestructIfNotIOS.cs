/*
 * Destroys its own game object as soon as Start runs.
 */
using UnityEngine;

public class SelfDestructIfNotIOS : MonoBehaviour
{

    void Start()
    {
        Object.Destroy(gameObject);
    }
}
