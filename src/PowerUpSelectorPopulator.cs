/*
 * Lays out the shop's power-up entries in a row, showing only those the player owns. Each entry is
 * matched to an OwnedPowerUp by prefab. Entries with none owned are hidden, and owned ones are
 * shown and placed left to right by summing the widths before them. Example: widths 100 and 120
 * give x 0 and 100. Entries with no match are left unchanged, and the selector is then centred.
 */
using UnityEngine;

public class PowerUpSelectorPopulator : MonoBehaviour
{
	public ShopPowerUpSelector powerUpSelector;
	
	private PowerUpManager powerUpManager;
	
	private void Start()
	{
		powerUpManager = PowerUpManager.Instance;
		PopulatePowerUpSelector();
	}
	
	public void PopulatePowerUpSelector()
	{
		float currentPosition = 0f;
		for(int i = 0; i < powerUpSelector.powerUps.Count; i++)
		{
			ShopPowerUp powerUp = powerUpSelector.powerUps[i];
			
			for(int j = 0; j < powerUpManager.ownedPowerUps.Length; j++)
			{
				OwnedPowerUp ownedPowerUp = powerUpManager.ownedPowerUps[j];
				
				if(ownedPowerUp.powerUpPrefab != powerUp.powerUpPrefab)
					continue;
				
				if(ownedPowerUp.amountOwned < 1)
				{
					powerUp.gameObject.SetActive(false);
					break;
				}
				
				powerUp.gameObject.SetActive(true);
				powerUp.rectTransform.anchoredPosition = new Vector2(currentPosition, 
					powerUp.rectTransform.anchoredPosition.y);
				
				currentPosition += powerUp.rectTransform.sizeDelta.x;
				
				break;
			}
		}
		
		powerUpSelector.CenterOnTargetPowerUp();
	}
}
