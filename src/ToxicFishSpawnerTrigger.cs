/*
 * Ignores objects carrying a lurk event; all others go through the base spawner trigger.
 */
using UnityEngine;

public class ToxicFishSpawnerTrigger : SpawnerTrigger {

	protected override void OnTriggerEnter2D (Collider2D other) {
		if (!other.GetComponent<ToxicDragonLurkEvent>()) base.OnTriggerEnter2D(other);
	}
}
