/*
 * Fires the linked enemy's Die trigger on every physics step while it is dying.
 */
using UnityEngine;

public class DeadEnemyAnimation : MonoBehaviour {
	public Enemy enemy;

	void FixedUpdate() {
		if (enemy.Dying) {
			enemy.animator.SetTrigger("Die");
		}
	}
}
