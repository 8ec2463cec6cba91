/*
 * Finds every scene GameObject named exactly Ground, adds left and right edge pieces just past its
 * ends, and scatters random props along its length. Everything it creates is parented to that
 * ground. The ground's width is read from its localScale.x. Each created transform is stored in
 * createdObjects so UndoPreviousObjects can destroy it, but each PatchGrounds call starts a new
 * list, so only the latest batch can be undone.
 */
using UnityEngine;
using System.Collections.Generic;

public class GroundPatcher : MonoBehaviour
{
    public Transform leftEdgePrefab;
    public Transform rightEdgePrefab;
    public Transform[] props;
    public float propsStep;
    public float propsYOffset;

    [Range(0, 1)]
    public float propsDensity;

    private List<Transform> createdObjects;

    public void PatchGrounds()
    {
        createdObjects = new List<Transform>();

        foreach (GameObject sceneObject in Object.FindObjectsOfType<GameObject>())
        {
            if (sceneObject.name != "Ground")
                continue;

            Transform groundTransform = sceneObject.transform;

            // Instantiated copies carry the "(Clone)" suffix, so finding one marks the ground as
            // already patched.
			// If there's already an edge, continue.
            if (groundTransform.Find(leftEdgePrefab.name + "(Clone)"))
                continue;

            Transform leftEdge = Object.Instantiate(leftEdgePrefab, groundTransform.position, groundTransform.rotation) as Transform;
            // Moves the edge out by half the width plus 0.1 along the ground's right axis; for
            // example, width 4 puts the left edge 2.1 units left of centre.
            leftEdge.position -= ((groundTransform.localScale.x * 0.5f) + 0.1f) * groundTransform.right;
            leftEdge.parent = groundTransform;
            createdObjects.Add(leftEdge);

            Transform rightEdge = Object.Instantiate(rightEdgePrefab, groundTransform.position, groundTransform.rotation) as Transform;
            rightEdge.position += ((groundTransform.localScale.x * 0.5f) + 0.1f) * groundTransform.right;
            rightEdge.parent = groundTransform;
            createdObjects.Add(rightEdge);

            // The left end of the ground, lifted by propsYOffset along its up axis.
            Vector3 startingPoint = groundTransform.position - groundTransform.right * (groundTransform.localScale.x * 0.5f) + groundTransform.up * propsYOffset;
            // Starts one step before the left end so that the first increment lands exactly on it.
            Vector3 currentPoint = startingPoint - groundTransform.right * propsStep;

            // The loop condition and the inner break both stop candidates beyond the ground's
            // width. Example: width 4 and step 1 try points 0, 1, 2, 3 and 4 from the left end
            // when no prop is placed.
            while ((currentPoint - startingPoint).magnitude < groundTransform.localScale.x)
            {
                currentPoint += groundTransform.right * propsStep;
                if ((currentPoint - startingPoint).magnitude > groundTransform.localScale.x) break;
                float p = Random.Range(0, 1.0f);
                // Placement chance equals propsDensity; for example, with 0.3 only draws of 0.7 or
                // more place a prop.
                if (p < 1 - propsDensity) continue;
                int randomIndex = Random.Range(0, props.Length);
                Transform newProp = Object.Instantiate(props[randomIndex], currentPoint, groundTransform.rotation) as Transform;
                newProp.parent = groundTransform;

                // Integer Random.Range(0, 2) gives 0 or 1, so about half of the props are mirrored
                // by turning them 180° around y.
                if (Random.Range(0, 2) > 0)
                    newProp.localEulerAngles = new Vector3(0, 180, 0);

                // After a placement the point moves an extra step, so the next candidate is two
                // steps further on.
                currentPoint += groundTransform.right * propsStep;

                createdObjects.Add(newProp);
            }
        }
    }

    public void UndoPreviousObjects()
    {
        if (createdObjects != null)
        {
            foreach (Transform createdObject in createdObjects)
            {
                // DestroyImmediate removes objects at once and also works outside play mode.
                DestroyImmediate(createdObject.gameObject);
            }

            createdObjects.Clear();
        }
    }
}
