using UnityEngine;

/// <summary>
/// Moves this object from its start position along moveDirection, in its parent's space, by the
/// motion's value. It runs while enabled and switches itself off when the motion is over; Open and
/// Close play the motion forward and backward from where it stands.
/// </summary>
public class PlatformMover : MonoBehaviour
{
	public CurveTicker motion = new CurveTicker();
	public Vector3 moveDirection = Vector3.up;

	private Vector3 startPosition;

	void Awake ()
	{
		startPosition = transform.localPosition;
	}

	void FixedUpdate ()
	{
		motion.Tick();
		transform.localPosition = startPosition + moveDirection * motion.Value;

		if (motion.Off)
			enabled = false;
	}

	public void ActivateOpen ()
	{
		motion.SetDirection(CurveTicker.Direction.forward);
		enabled = true;
	}

	public void ActivateClose ()
	{
		motion.SetDirection(CurveTicker.Direction.backward);
		enabled = true;
	}

	/*** Signals ***/

	[Signal]
	void Open ()
	{
		ActivateOpen();
	}

	[Signal]
	void Close ()
	{
		ActivateClose();
	}
}
