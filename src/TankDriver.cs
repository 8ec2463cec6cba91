using UnityEngine;

/// <summary>
/// Drives the tank's TankMover sideways on the MoveRight and MoveLeft signals, and brakes it to a
/// halt while stopped, which it is from the start and after a Stop signal.
/// </summary>
public class TankDriver : MonoBehaviour
{
	private TankMover mover;

	private int? direction;

	void Start ()
	{
		mover = GetComponent<TankMover>();
	}

	void FixedUpdate ()
	{
		if (direction == null)
		{
			mover.ApplyBreaks();
			return;
		}

		mover.MoveHorizontally(direction.Value);
	}

	/*** Signals ***/

	[Signal]
	void MoveRight ()
	{
		direction = 1;
	}

	[Signal]
	void MoveLeft ()
	{
		direction = -1;
	}

	[Signal]
	void Stop ()
	{
		direction = null;
	}
}
