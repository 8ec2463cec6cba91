/*
 * Resets the world rotation to its Start value after every frame's updates, undoing any rotation
 * applied during that frame.
 */
using UnityEngine;

public class RuneStoneRotationHack : MonoBehaviour {
	private Ninja ninja;
	private Quaternion startRotation;

	void Start () {
		ninja = GameObject.FindGameObjectWithTag("Player").GetComponent<Ninja>();
		startRotation = transform.rotation;
	}
	
	void LateUpdate () {
		transform.rotation = startRotation;
	}
}
