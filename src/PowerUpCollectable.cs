/*
 * On pickup by the ninja, it plays the sound, hides itself, activates powerUp and reports that
 * power-up's name. Subclasses supply powerUp.
 */
using UnityEngine;

public abstract class PowerUpCollectable : CollectableSpirit {
	protected InfinitePowerUp powerUp;

	override protected void EnterNinja(){
		SoundManager.PlaySound(collectSound);

		gameObject.SetActive(false);

		powerUp.Activate();

		InfiniteDataManager.ReportPowerUpCollect(powerUp.name);
	}
}
