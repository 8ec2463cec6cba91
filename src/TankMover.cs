/*
 * Moves a Rigidbody2D along the object's local right axis and limits its speed along that axis;
 * ApplyBreaks scales down the whole velocity.
 */
using UnityEngine;

public class TankMover : MonoBehaviour {

    public float acceleration;
    public float maxSpeed;
    public float breakingScale;
    
    public void MoveHorizontally(int direction)
    {
        GetComponent<Rigidbody2D>().AddForce(transform.right * direction * acceleration * Time.fixedDeltaTime);

        // Only the part of the velocity along the axis is clamped. For example, 12 along the axis
        // with maxSpeed 10 becomes 10, and the sideways part stays the same.
        Vector3 projVel = Vector3.Project(GetComponent<Rigidbody2D>().velocity, transform.right);

        if(projVel.magnitude > maxSpeed)
        {
            Vector2 projVel2 = new Vector2(projVel.x, projVel.y);
            GetComponent<Rigidbody2D>().velocity = GetComponent<Rigidbody2D>().velocity - projVel2 + projVel2.normalized * maxSpeed;
        }
    }

    public void ApplyBreaks()
    {
        // Each call multiplies the velocity again; for example, 0.9 keeps 90% each time.
        GetComponent<Rigidbody2D>().velocity *= breakingScale;
    }

}
