/*
 * Polls each frame until the Levitation singleton exists, then uses it as the power-up to activate
 * on pickup.
 */
using UnityEngine;

public class GuardianWingsCollectable : PowerUpCollectable {
	void Update() {
		if(!powerUp) powerUp = Levitation.Instance;
	}
}
