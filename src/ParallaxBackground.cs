using UnityEngine;

public class ParallaxBackground : MonoBehaviour 
{
    Vector3 previousCameraPosition;
    public float xSensitivity = 1;
    public float ySensitivity = 1;

    void Start()
    {
        // Tracks the camera rather than the ninja; the layer shifts by the camera delta times
        // sensitivity.
        previousCameraPosition = Camera.main.transform.position;
    }

    void FixedUpdate()
    {
        // evaluate camera displacement
        Vector3 cameraPosition = Camera.main.transform.position;
        Vector3 cameraDisplacement = cameraPosition - previousCameraPosition;

        // displace self on the same direction
        transform.position += Vector3.up * cameraDisplacement.y * ySensitivity + Vector3.right * cameraDisplacement.x * xSensitivity;

        // save the current position for the next fixedupdate
        previousCameraPosition = Camera.main.transform.position;
    }
}
