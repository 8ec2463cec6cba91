/*
 * Turns the parent object 180° around y whenever any collider enters this trigger.
 */
using UnityEngine;

public class WallSensor : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D other)
    {
        transform.parent.Rotate(Vector3.up * 180);
    }
}
