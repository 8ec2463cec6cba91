/*
 * Spins the object each physics step by a rotation vector in degrees per second, and on a
 * FlipDirection signal eases that vector toward its negation instead of reversing at once; signals
 * can also switch the spin off and on.
 */
using UnityEngine;
using Holoville.HOTween;

public class Roller : ActiveWhenNinjaIsClose
{
    public Vector3 rotation;
    static float rotationDistanceThreshold = 0.5f;
    public bool disableOnImpact;

    Vector3 targetRotation;

    float flipSpeed = 2f;

    public override void Start()
    {
        base.Start();
        // Target starts equal to rotation, so no easing runs until a flip is signalled.
        targetRotation = rotation;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(disableOnImpact)
            enabled = false;
    }

	[Signal]
	void FlipDirection()
	{
		targetRotation = rotation * -1F;
	}

	[Signal]
	void Disable()
	{
		enabled = false;
	}
	
	[Signal]
	void Enable()
	{
		enabled = true;
	}

    protected override void ChildFixedUpdate()
    {
        transform.Rotate(rotation * Time.fixedDeltaTime);

        if(rotation != targetRotation)
        {
            rotation = Vector3.Lerp(rotation, targetRotation, flipSpeed * Time.fixedDeltaTime);

            // Lerp only nears the target, so within 0.5 it snaps there and easing stops.
            if(Vector3.Distance(rotation, targetRotation) <= rotationDistanceThreshold)
            {
                rotation = targetRotation;
            }
        }
    }
}
