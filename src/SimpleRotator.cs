/*
 * Spins the object about Z by rotation degrees per second, with signals to force either direction
 * or stop.
 */
using UnityEngine;

public class SimpleRotator : MonoBehaviour 
{
	public float rotation;

	/*** MonoBehaviour Messages ***/

	void FixedUpdate()
	{
		transform.Rotate(Vector3.forward * rotation * Time.fixedDeltaTime);
	}

	/*** Signals ***/

	[Signal]
	void SpinClockwise()
	{
		enabled = true;
		rotation = Mathf.Abs(rotation);
	}

	
	[Signal]
	void SpinCounterClockwise()
	{
		// The absolute value is taken first, so the result is never positive.
		SpinClockwise();
		rotation = -rotation;
	}
	
	
	[Signal]
	void Disable()
	{
		enabled = false;
	}
}
