/*
 * Keeps an animated marker on a target transform every physics step and drops the target once its
 * object is deactivated. Activate snaps the marker onto a new target, shows it and raises the
 * Activating animator flag, and the next FixedUpdate clears that flag, so it stays up for one
 * physics step only. Setup runs on the first activation only: it finds the Player-tagged Ninja and
 * detaches the marker from its parent.
 */
using UnityEngine;

public class AimSwords : MonoBehaviour
{
    private Ninja ninja;
    private Transform target;
    public Animator animator;

    public float deathTime;

    private bool activated;

    private void FixedUpdate()
    {
        if (target && !target.gameObject.activeSelf)
            target = null;

        if (target)
            transform.position = target.position;

        if (!activated)
            return;
        activated = false;
        animator.SetBool("Activating", false);
    }

    private void Deactivate()
    {
        gameObject.SetActive(false);
    }

    public void SetTarget(Transform newTarget)
    {
        target = newTarget;
    }

    public void Activate(Transform newTarget)
    {
        // Clears any pending Invoke calls on this component before it is reused.
        CancelInvoke();
        if (!ninja)
            Setup();

        animator.SetBool("Activating", true);
        target = newTarget;
        gameObject.SetActive(true);
        activated = true;
        transform.position = newTarget.position;
    }

    private void Setup()
    {
        ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
        // Unparenting lets the marker move in world space, free of whatever object it was placed
        // under.
        transform.parent = null;
    }
}
