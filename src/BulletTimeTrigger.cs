/*
 * Fills in the power-up from BulletTime.Instance whenever it is not yet set.
 */
using UnityEngine;

public class BulletTimeTrigger : PowerUpTrigger
{
	private void Update ()
	{
		if (!powerUp) {
			powerUp = BulletTime.Instance;	
		}
	}
}
