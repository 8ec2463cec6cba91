/*
 * Sets a platform mover's motion time scale to a new value on one signal and back to its Start
 * value on another.
 */
using UnityEngine;

public class PlatformMoverSpeedChanger : MonoBehaviour 
{
	public PlatformMover platformMover;
	public float newTimeScale;
	
	private float startTimeScale;

	/*** MonoBehaviour Messages ***/
	
	void Start () 
	{
		startTimeScale = platformMover.motion.timeScale;
	}

	[Signal]
	void ChangeTimeScale()
	{
		platformMover.motion.timeScale = newTimeScale;
	}
	
	
	[Signal]
	void ResetTimeScale()
	{
		platformMover.motion.timeScale = startTimeScale;
	}
}
