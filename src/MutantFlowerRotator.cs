/*
 * Reverses the walk of any mutant flower that enters this trigger.
 */
using UnityEngine;

public class MutantFlowerRotator : MonoBehaviour {

	private void OnTriggerEnter2D(Collider2D other) {
		MutantFlower mutantFlower = other.GetComponent<MutantFlower>();
		if (mutantFlower) {
			mutantFlower.FlipDirection();
		}
	}
}
