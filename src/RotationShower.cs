/*
 * Draws an arrowhead gizmo in the chosen colour that points along the object's right axis, with
 * its tip two units out.
 */
using UnityEngine;

public class RotationShower : MonoBehaviour
{
    public Color color;

    private void OnDrawGizmos()
    {
        Gizmos.color = color;
        Gizmos.DrawLine(transform.position + transform.up + transform.right, transform.position + transform.right * 2);
        Gizmos.DrawLine(transform.position - transform.up + transform.right, transform.position + transform.right * 2);
    }
}
