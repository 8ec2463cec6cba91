/*
 * Pushes the player's Mover for a set time. Activate stores a force and a per-step multiplier,
 * enables the component and schedules Disable by name. Each physics step while enabled adds the
 * force and then scales it, so a multiplier of 0.5 gives 10, 5, then 2.5.
 */
using UnityEngine;

public class NinjaHopper : MonoBehaviour
{

    public Vector2 pushForce;
    private Mover ninjaMover;
    public float forceMultiplier = 1f;

    // Use this for initialization
    void Awake()
    {
        GameObject ninja = GameObject.FindGameObjectWithTag("Player");
        ninjaMover = ninja.GetComponent<Mover>();
    }

    void FixedUpdate()
    {
        ninjaMover.AddAdditionalForce(pushForce);
		pushForce *= forceMultiplier;
    }

    void Disable()
    {
        enabled = false;
    }

    public void Activate(Vector2 force, float time, float multiplier = 1f)
    {
		forceMultiplier = multiplier;
        pushForce = force;
        enabled = true;
        Invoke("Disable", time);
    }
}
