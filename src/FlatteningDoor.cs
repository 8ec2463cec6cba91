/*
 * Shrinks this door's X scale as the parent mover's motion completes, down to zero width at full
 * completion.
 */
using UnityEngine;

public class FlatteningDoor : MonoBehaviour
{
    public PlatformMover parentMover;
    private float startXScale;
    public float scaleMultiplier = 0.5f;
    
    void Start()
    {
        startXScale = transform.localScale.x;
    }
    
    
    void FixedUpdate()
    {
        // Keeps the scale untouched before motion starts or once it is off.
        if (parentMover.motion.Completion <= 0f || parentMover.motion.Off)
            return;

        var currentScale = startXScale * (1f - parentMover.motion.Completion);

        transform.localScale = new Vector3(currentScale, transform.localScale.y, transform.localScale.z);
    }
}
