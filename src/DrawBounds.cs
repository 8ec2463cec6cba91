/*
 * Editor gizmo that draws the BoxCollider2D bounds as a wire box, plus a second box around the
 * same center.
 */
using UnityEngine;

public class DrawBounds : MonoBehaviour
{
    void OnDrawGizmos()
    {
        BoxCollider2D boundsCollider = GetComponent<BoxCollider2D>();
        if (!boundsCollider)
        {
            return;
        }

        Gizmos.DrawWireCube(boundsCollider.bounds.center, boundsCollider.bounds.size);
        // Extents are half the size, so this inner box is half as wide and half as tall.
        Gizmos.DrawWireCube(boundsCollider.bounds.center, boundsCollider.GetComponent<Collider2D>().bounds.extents);
    }
}
