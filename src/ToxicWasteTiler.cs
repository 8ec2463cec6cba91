/*
 * Scales the "Waste Waves" child's texture tiling in x by this object's x scale relative to a
 * default; e.g. twice the default scale doubles the tiling. Reading .material gives that renderer
 * its own material instance, so shared materials are unchanged.
 */
using UnityEngine;

public class ToxicWasteTiler : MonoBehaviour
{
    static float defaultXScale = 10.41206f;
    void Start()
    {
        Material foundMaterial = null;

        var xScale = transform.localScale.x;
        var factor = xScale / defaultXScale;
        foreach (Transform child in transform)
        {
            if (child.name == "Waste Waves")
            {
                foundMaterial = child.GetComponent<Renderer>().material;
                foundMaterial.mainTextureScale = new Vector2(foundMaterial.mainTextureScale.x * factor,
                                                             foundMaterial.mainTextureScale.y);
            }
        }
    }
}
