/*
 * Walks the mover in one direction on every step while a detached model follows a marker and eases
 * toward the marker's up direction. FlipDirection reverses the walk.
 */
using UnityEngine;

public class MutantFlower : MonoBehaviour {

	public Mover mover;
	public Transform model;
	public Transform modelPosition;
	public float rotationLerpSpeed = 1f;

	private int direction = 1;

	void Start() {
		// Detached so the model no longer inherits the body's transform.
		model.parent = null;
	}

	void FixedUpdate() {
		mover.MoveHorizontally(direction);
		model.position = modelPosition.position;
		Quaternion lookRotation = Helpers.LookRotation(modelPosition.up, true);
		model.rotation = Quaternion.Lerp(
			model.rotation,
			lookRotation,
			rotationLerpSpeed * Time.fixedDeltaTime
		);
	}

	public void FlipDirection() {
		direction *= -1;
	}
}
