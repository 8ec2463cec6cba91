/*
 * Logs this object's Rigidbody2D velocity every frame.
 */
using UnityEngine;

public class PrintVelocity : MonoBehaviour
{
    void Update()
    {
        print(GetComponent<Rigidbody2D>().velocity);
    }
}
