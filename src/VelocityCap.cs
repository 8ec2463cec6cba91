/*
 * Clamps the Rigidbody2D speed to maxVelocity each physics step, keeping direction: velocity (6,8)
 * with cap 5 becomes (3,4).
 */
using UnityEngine;

public class VelocityCap : MonoBehaviour
{
    public float maxVelocity;

    void FixedUpdate()
    {
        if(GetComponent<Rigidbody2D>().velocity.magnitude > maxVelocity)
        {
            GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity.normalized * maxVelocity;
        }
    }
}
