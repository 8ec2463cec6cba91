/*
 * Each frame, checks three configurable keys, 1 to 3 by default, and activates the matching
 * power-up directly with the gain sound, without any collectable.
 */
using UnityEngine;

public class InfinitePowerUpActivator : MonoBehaviour {
	public KeyCode guardianWingsActivation = KeyCode.Alpha1;
	public KeyCode spiritShoesActivation = KeyCode.Alpha2;
	public KeyCode bulletTimeActivation = KeyCode.Alpha3;

	void Update () {
		// Checking Instance skips the key while that power-up has not registered itself.
		if(Input.GetKeyDown(guardianWingsActivation) && Levitation.Instance){
			SoundManager.PlaySound("Fubu/Gain Power Up");
			Levitation.Instance.Activate();
		}
		if(Input.GetKeyDown(spiritShoesActivation) && RunningShoes.Instance){
			SoundManager.PlaySound("Fubu/Gain Power Up");
			RunningShoes.Instance.Activate();
		}
		if(Input.GetKeyDown(bulletTimeActivation) && BulletTime.Instance){
			SoundManager.PlaySound("Fubu/Gain Power Up");
			BulletTime.Instance.Activate();
		}
	}
}
