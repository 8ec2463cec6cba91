using UnityEngine;

public class MovingPlatform : MonoBehaviour
{
    public float moveXAmount;
    public float moveXSpeed;
    public float moveYAmount;
    public float moveYSpeed;

    private Vector3 startPosition;
    private int directionY = 1;
    private int directionX = 1;

    private void Start() {
        startPosition = transform.position;
    }

    /// <summary>
    /// Both reversal checks use the total distance from the start point, not a per-axis offset, so
    /// motion on one axis can trip the other. An amount of 0 flips direction every step.
    /// </summary>
    private void FixedUpdate() {
        transform.position += directionX * Time.fixedDeltaTime * Vector3.right * moveXSpeed;

        if(Vector3.Distance(transform.position, startPosition) >= moveXAmount)
            directionX *= -1;


        transform.position += directionY * Time.fixedDeltaTime * Vector3.up * moveYSpeed;

        if(Vector3.Distance(transform.position, startPosition) >= moveYAmount)
            directionY *= -1;
    }
}
