/*
 * Deactivates its object on the first frame it updates. Once reactivated, it stops the platform
 * mover and itself on the first frame its parent's scale shrinks.
 */
using UnityEngine;

public class UpgradeSawHack : MonoBehaviour
{
    bool introDone;
    public PlatformMover platformMover;
    Vector3 previousParentScale;

    void Update()
    {
        if (!introDone)
        {
            gameObject.SetActive(false);
            introDone = true;
            return;
        }
        // previousParentScale starts at zero, so the first check after reactivation cannot
        // trigger.
        if (transform.parent.localScale.magnitude < previousParentScale.magnitude)
        {
            platformMover.enabled = false;
            enabled = false;
        }
        previousParentScale = transform.parent.localScale;
    }
}
