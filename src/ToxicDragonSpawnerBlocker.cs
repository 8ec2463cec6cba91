/*
 * Disables the sibling Spawner while listed locker colliders are inside the trigger, counting
 * entries so it re-enables once the count falls to zero.
 */
using UnityEngine;

public class ToxicDragonSpawnerBlocker : MonoBehaviour {

	public Collider2D[] lockers;

	private Spawner spawner;
	private int lockStrength;

	void Start () {
		spawner = GetComponent<Spawner>();
	}

	void OnTriggerEnter2D (Collider2D other) {
		if (IterateLockers(1, other)) {
			spawner.enabled = false;
		}
	}

	void OnTriggerExit2D (Collider2D other) {
		IterateLockers(-1, other);
		// Exits of unlisted colliders also reach here, so with a zero count they re-enable the
		// spawner too.
		if (lockStrength <= 0) {
			lockStrength = 0;
			spawner.enabled = true;
		}
	}

	public bool IterateLockers (int direction, Collider2D comparison) {
		for (int i = 0; i < lockers.Length; i ++) {
			if (comparison == lockers[i]) {
				lockStrength += direction;
				return true;
			}
		}
		return false;
	}
}
