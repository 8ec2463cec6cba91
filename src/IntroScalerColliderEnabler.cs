/*
 * Enables the colliders once the intro object's y scale reaches a share of its start scale: with a
 * start of 2 and a threshold of 0.5, they turn on at 1.
 */
using UnityEngine;

public class IntroScalerColliderEnabler : MonoBehaviour {

	public IntroScale introScale;
	public Collider2D[] colliders;
	public float scaleThreshold = 1f;

	protected virtual void FixedUpdate() {
		ToggleColliders(introScale.transform.localScale.y >= introScale.StartScale.y * scaleThreshold);
	}

	public void ToggleColliders(bool value) {
		for (int i = 0; i < colliders.Length; i++) {
			colliders[i].enabled = value;
		}
	}
}
