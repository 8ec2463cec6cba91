/*
 * Hides itself on Start. Setup writes the owned amount of each listed power-up, read from
 * PowerUpManager, into that entry's quantity text.
 */
using UnityEngine;

public class Shop : MonoBehaviour
{
	public ShopPowerUpSelector powerUpSelector;
	
	void Start()
	{
		gameObject.SetActive(false);
	}
	
	public void Setup()
	{
		for(int i = 0; i < powerUpSelector.powerUps.Count; i++)
		{
			ShopPowerUp powerUp = powerUpSelector.powerUps[i];
			int amountOwned = PowerUpManager.PowerUpAmount(powerUp.powerUpPrefab);
			powerUp.SetQuantity(amountOwned);
		}
	}
}
