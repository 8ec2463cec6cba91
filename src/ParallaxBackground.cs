using UnityEngine;

public class ParallaxBackground : MonoBehaviour 
{
    Vector3 previousNinjaPosition;
    public float xSensitivity = 1;
    public float ySensitivity = 1;

    void Start()
    {
        // Tracks the camera rather than the ninja; the layer shifts by the camera delta times
        // sensitivity.
        previousNinjaPosition = Camera.main.transform.position;
    }

    void FixedUpdate()
    {
        // evaluate ninja displacement
        Vector3 ninjaPosition = Camera.main.transform.position;
        Vector3 ninjaDisplacement = ninjaPosition - previousNinjaPosition;

        // displace self on the same direction
        transform.position += Vector3.up * ninjaDisplacement.y * ySensitivity + Vector3.right * ninjaDisplacement.x * xSensitivity;

        // save the current position for the next fixedupdate
        previousNinjaPosition = Camera.main.transform.position;
    }
}
