using UnityEngine;

/// <summary>
/// A pool whose waste is moved by targetWaste: Open raises the waste into the pool and Close drains
/// it. The pool counts as filled while its waste is rising or risen.
/// </summary>
public class FillablePool : MonoBehaviour
{
	public PlatformMover targetWaste;

	public bool Filled
	{
		get
		{
			CurveTicker motion = targetWaste.motion;
			return motion.MotionDirection == CurveTicker.Direction.forward && motion.MotionTime > 0f;
		}
	}
}
