/*
 * Scrolls a material's texture offset for a background that follows the main camera. The offset
 * drifts at a steady rate and also shifts with the camera's travel, scaled per axis.
 */
using UnityEngine;

public class UVParallaxScroller : MonoBehaviour
{
    public float xSensitivity = 1f;
    public float ySensitivity = 1f;
    public int materialIndex;
    public Vector2 uvAnimationRate = new Vector2(1.0f, 0.0f);
    public string textureName = "_MainTex";

    Vector2 uvOffset = Vector2.zero;

    /// <summary>
    /// Parented to the camera and centred on it in x and y, keeping its own depth.
    /// </summary>
    void Start()
    {
        previousCameraPosition = Camera.main.transform.position;
        transform.parent = Camera.main.transform;
        transform.position = new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, transform.position.z);
    }
    Vector3 previousCameraPosition;
    void FixedUpdate()
    {
        Vector3 cameraPosition = Camera.main.transform.position;
        Vector3 offset = cameraPosition - previousCameraPosition;
        offset = new Vector3(offset.x * xSensitivity, offset.y * ySensitivity);
        float x = Vector3.Dot(offset, transform.right);
        float y = Vector3.Dot(offset, transform.up);
        // At rate (1, 0) and a 0.02 second step, the offset gains 0.02 in x each physics step.
        uvOffset += (uvAnimationRate * Time.fixedDeltaTime);
        uvOffset += new Vector2(x, y);
        // Wrapping to one keeps the offset small; the sign is kept, so negative offsets stay
        // between -1 and 0.
        uvOffset = new Vector2(uvOffset.x % 1, uvOffset.y % 1);
        // The offset keeps accumulating while the renderer is off; it is only not applied.
        if (GetComponent<Renderer>().enabled)
        {
            GetComponent<Renderer>().materials[materialIndex].SetTextureOffset(textureName, uvOffset);
        }
        previousCameraPosition = Camera.main.transform.position;
    }
}
