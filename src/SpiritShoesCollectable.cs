/*
 * Polls each frame until RunningShoes.Instance exists and uses it as the power-up.
 */
using UnityEngine;

public class SpiritShoesCollectable : PowerUpCollectable {
	void Update () {
		if(!powerUp) powerUp = RunningShoes.Instance;
	}
}
