/*
 * Polls each frame until SpiritMagnet.Instance exists and uses it as the power-up.
 */
using UnityEngine;

public class SpiritMagnetCollectable : PowerUpCollectable {
	void Update () {
		if(!powerUp) powerUp = SpiritMagnet.Instance;
	}
}
