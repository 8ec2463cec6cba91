/*
 * Any collider entering switches the object tagged "Saw Chaser" to this trigger's axis and room
 * speed multiplier.
 */
using UnityEngine;

public class SawDirectionTrigger : MonoBehaviour
{
    public enum Direction
    {
        up,
        right
    }

    private SawChaser sawChaser;
    public Direction direction;
    public float roomSpeed = 1;

    void Start()
    {
        // For chasing waste that object is the manager, whose RoomSpeedMultiplier each waste
        // reads.
        sawChaser = GameObject.FindGameObjectWithTag("Saw Chaser").GetComponent<SawChaser>();
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        sawChaser.ChangeDirection(direction == Direction.up, roomSpeed);
    }
}
