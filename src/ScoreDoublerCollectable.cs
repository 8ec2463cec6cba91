/*
 * Polls each frame until ScoreDoubler.Instance exists and uses it as the power-up.
 */
using UnityEngine;

public class ScoreDoublerCollectable : PowerUpCollectable {
	void Update () {
		if(!powerUp) powerUp = ScoreDoubler.Instance;
	}
}
