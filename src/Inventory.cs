/*
 * Lays out the owned power-ups in a grid and lets the entries switch one another off.
 * PopulateInventory reads each entry's owned state from PowerUpManager and hides entries with
 * none. It places the rest column by column from a reference position and switches on those marked
 * active. When an entry activates, it calls back here so every other entry is deactivated.
 */
using UnityEngine;

public class Inventory : MonoBehaviour {
	
	public string openSound;
	public string closeSound;
	
	public InventoryPowerUp[] powerUps;
	
	public RectTransform referencePosition;
	public int columns;
	public Vector2 margins;
	
	/// <summary>
	/// Gives each entry a back-reference, which InventoryPowerUp.Activate needs to notify this
	/// inventory.
	/// </summary>
	private void Awake() {
		for (int i = 0; i < powerUps.Length; i++) {
			powerUps[i].inventory = this;
		}
	}
	
	public void PopulateInventory() {
		float xOffSet = 0;
		float yOffSet = 0;
		
		int counter = 0;
		
		for (int i = 0; i < powerUps.Length; i++) {
			InventoryPowerUp ipow = powerUps[i];
			OwnedPowerUp opow = PowerUpManager.Instance.FindPowerUp(ipow.powerUp);
			
			int quantity = opow.amountOwned;
			
			// Hidden entries take no grid slot, because offsets and the counter advance only
			// below.
			if (quantity < 1) {
				ipow.gameObject.SetActive(false);
				continue;
			}
			
			ipow.gameObject.SetActive(true);
			
			ipow.SetQuantity(quantity);
			
			if (opow.activated) {
				ipow.Activate();
			}
			
			// Offsets are scaled by the entry's own local scale; y is subtracted, so later rows
			// sit below the reference.
			ipow.RectTransform.anchoredPosition = referencePosition.anchoredPosition
												+ (xOffSet * Vector2.right) * ipow.RectTransform.localScale.x
												- (yOffSet * Vector2.up) * ipow.RectTransform.localScale.y;
			
			xOffSet += ipow.RectTransform.sizeDelta.x + margins.x;
			
			counter++;
			// After `columns` visible entries the row wraps: x resets and y moves down by this
			// entry's height plus margin. With columns 3, the fourth visible entry starts row two.
			if (counter >= columns) {
				counter = 0;
				xOffSet = 0;
				yOffSet += ipow.RectTransform.sizeDelta.y + margins.y;
			}
		}
	}
	
	public void Activate() {
		SoundManager.PlayParentedSound(openSound, gameObject);
		PopulateInventory();
		
		gameObject.SetActive(true);
	}
	
	public void Deactivate() {
		SoundManager.PlayParentedSound(closeSound, gameObject);
		
		gameObject.SetActive(false);
	}
	
	public void InventoryPowerUpActivated(InventoryPowerUp activatingPowerUp) {
		for (int i = 0; i < powerUps.Length; i++) {
			InventoryPowerUp powerUp = powerUps[i];
			if (powerUp == activatingPowerUp)
				continue;
			
			powerUp.Deactivate();
		}
	}
}
