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
    /// Each axis reverses once its own offset from the start point reaches its amount. An amount of
    /// 0 flips direction every step.
    /// </summary>
    private void FixedUpdate() {
        transform.position += directionX * Time.fixedDeltaTime * Vector3.right * moveXSpeed;

        if(Mathf.Abs(transform.position.x - startPosition.x) >= moveXAmount)
            directionX *= -1;


        transform.position += directionY * Time.fixedDeltaTime * Vector3.up * moveYSpeed;

        if(Mathf.Abs(transform.position.y - startPosition.y) >= moveYAmount)
            directionY *= -1;
    }
}
