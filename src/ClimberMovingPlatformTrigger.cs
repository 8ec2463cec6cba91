/*
 * Sends an entering climber straight toward targetPoint at the configured speeds, carried by
 * platformMover. Climber ignores repeat triggers for a platform it has already ridden.
 */
using UnityEngine;
using System.Collections;

public class ClimberMovingPlatformTrigger : MonoBehaviour{
	public PlatformMover platformMover;
	public Transform targetPoint;
	public float speed;
	public float rotationSpeed = 1f;
	public float platformSpeedMultiplier = 1f;

	void OnTriggerEnter2D(Collider2D other) {
		Climber climber=other.GetComponent<Climber>();
		if (climber) {
			climber.MoveTo(targetPoint.position,speed, rotationSpeed, platformSpeedMultiplier,platformMover);
		}
	}
}
