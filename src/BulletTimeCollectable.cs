/*
 * Polls each frame until the BulletTime singleton exists, then uses it as the power-up to activate
 * on pickup.
 */
using UnityEngine;

public class BulletTimeCollectable : PowerUpCollectable {
	void Update() {
		if(!powerUp) powerUp = BulletTime.Instance;
	}
}
