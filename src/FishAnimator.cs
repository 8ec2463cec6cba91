/*
 * Sets the fish's Dying animation flag once it is dying or targeted by the ninja, and never clears
 * it.
 */
using UnityEngine;

public class FishAnimator : MonoBehaviour {

	Fish fish;
	Animator animator;

	void Start() {
		fish = GetComponent<Fish>();
		animator = fish.animator;
	}

	void FixedUpdate() {
		if (fish.GoingToDie) {
			animator.SetBool("Dying", true);
		}
	}
}
