/*
 * Disables the hit box of any Enemy entering this trigger.
 */
using UnityEngine;

public class EnemyHitBoxDisableTrigger : MonoBehaviour {
	void OnTriggerEnter2D(Collider2D other) {
		Enemy enemy = other.GetComponent<Enemy> ();
		if (enemy) {
			enemy.DisableHitBox ();
		}
	}
}
