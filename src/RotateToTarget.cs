/*
 * Copies the target transform's world rotation onto this object each physics step.
 */
using UnityEngine;

public class RotateToTarget : MonoBehaviour
{
    public Transform target;

    void FixedUpdate ()
    {
        transform.rotation = target.rotation;
	}
}
