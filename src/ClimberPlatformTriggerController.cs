/*
 * Keeps targetCollider enabled only while the platform mover's MotionTime is nonzero.
 */
using UnityEngine;

public class ClimberPlatformTriggerController : MonoBehaviour {
	public PlatformMover platformMover;
	
	public Collider2D targetCollider;
	
	void FixedUpdate () {
		targetCollider.enabled = (platformMover.motion.MotionTime != 0);
	}
}
