/*
 * Points the object's up axis along its parent's Rigidbody2D velocity each physics step; after
 * ReturnRotation it instead eases the local z angle back to zero and switches itself off, and
 * Reset re-arms it.
 */
using UnityEngine;

public class RotateBottomToVelocity : MonoBehaviour
{
	static float returnRotationSpeed = 15f;
	bool returnRotation;

	void FixedUpdate ()
	{
        // With no parent body there is nothing to follow, so the component turns itself off.
        if(!transform.parent || !transform.parent.GetComponent<Rigidbody2D>())
        {
            enabled = false;
            return;
        }

		if(returnRotation)
		{
			float angle = Mathf.LerpAngle(transform.localEulerAngles.z, 0f, returnRotationSpeed * Time.fixedDeltaTime);
			transform.localEulerAngles = new Vector3(0, 0, angle);

			// LerpAngle never lands exactly on zero, so within one degree it snaps and stops.
			if(Mathf.Abs(Mathf.DeltaAngle(transform.localEulerAngles.z, 0f)) <= 1f)
			{
				transform.localEulerAngles = new Vector3(0, 0, 0);
				enabled = false;
			}
		}
		else
		{
			// Zero velocity has no direction, so the last orientation is kept.
			if(transform.parent.GetComponent<Rigidbody2D>().velocity.magnitude > 0)
				transform.up = transform.parent.GetComponent<Rigidbody2D>().velocity;
		}
	}

	public void ReturnRotation()
	{
		returnRotation = true;
	}

	public void Reset()
	{
		returnRotation = false;
		enabled = true;
	}
}
