using UnityEngine;

/// <summary>
/// Turns this object about z from its start rotation by the motion's value in degrees. It runs
/// while enabled and switches itself off when the motion is over.
/// </summary>
public class PlatformRotator : MonoBehaviour
{
	public CurveTicker motion = new CurveTicker();

	private Quaternion startRotation;

	void Awake ()
	{
		startRotation = transform.localRotation;
	}

	void FixedUpdate ()
	{
		motion.Tick();
		transform.localRotation = startRotation * Quaternion.Euler(0f, 0f, motion.Value);

		if (motion.Off)
			enabled = false;
	}

	/// <summary>
	/// Runs the motion on from its current time and direction.
	/// </summary>
	public void StartRotation ()
	{
		enabled = true;
	}

	/*** Signals ***/

	[Signal]
	void Rotate ()
	{
		motion.SetDirection(CurveTicker.Direction.forward);
		StartRotation();
	}

	[Signal]
	void RotateBackwards ()
	{
		motion.SetDirection(CurveTicker.Direction.backward);
		StartRotation();
	}
}
