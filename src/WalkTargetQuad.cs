/*
 * Keeps the object at the main camera's x and y, at fixed depth 5.
 */
using UnityEngine;

public class WalkTargetQuad : MonoBehaviour
{
    void FixedUpdate()
    {
        Vector3 pos = Camera.main.transform.position;
        transform.position = new Vector3(pos.x, pos.y, 5f);
    }
}
