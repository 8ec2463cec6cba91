/*
 * Switches a laser hazard on and off through two signal methods that set the animator's "Death"
 * flag and toggle the collider, if one exists.
 */
using UnityEngine;

public class Laser : MonoBehaviour {

    Animator animator;
    Spikes spikes;
    public bool startOn = true;

    void Awake()
    {
        animator = GetComponent<Animator>();

        // The animator must be fetched before this call, because Disable uses it.
        if (!startOn)
            Disable();
    }

    [Signal]
    void Disable()
    {
        animator.SetBool("Death", true);

        if (GetComponent<Collider2D>())
            GetComponent<Collider2D>().enabled = false;
    }

    [Signal]
    void Enable()
    {
        animator.SetBool("Death", false);

        if (GetComponent<Collider2D>())
            GetComponent<Collider2D>().enabled = true;
    }
}
