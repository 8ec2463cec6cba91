/*
 * One inventory slot whose button colour doubles as its on/off state. Toggling it switches the
 * matching power-up in PowerUpManager and, when switching on, asks the owning Inventory to switch
 * the others off. Each frame the glow image's alpha eases toward a curve value while on, and
 * toward zero while off.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryPowerUp : MonoBehaviour {
	
	public float glowLerpSpeed;
	public string toggleSound;
	
	public Color offColor;
	public Color onColor;
	public Image buttonImage;
	public Image glowImage;
	public Text quantityText;
	
	public Transform powerUp;
	
	public CurveTicker glowMotion;
	
	private RectTransform rectTransform;
	[HideInInspector]
	public Inventory inventory;
	
	/// <summary>
	/// Falls back to the Image on this object when none is assigned, and keeps it.
	/// </summary>
	public Image ButtonImage {
		get {
			if (!buttonImage)
				buttonImage = GetComponent<Image>();
			
			return buttonImage;
		}
	}
	
	public RectTransform RectTransform {
		get {
			if (rectTransform == null) {
				rectTransform = GetComponent<RectTransform>();
			}
			
			return rectTransform;
		}
	}
	
	/// <summary>
	/// Any colour other than offColor counts as on, so the state lives only in the image colour.
	/// </summary>
	private bool Activated {
		get {
			return ButtonImage.color != offColor;
		}
	}

	private void Update() {
		
		float glowAlpha = Activated ? glowMotion.Value : 0f;
		glowMotion.Tick();
		
		// This is a frame-rate-scaled lerp; once glowLerpSpeed times deltaTime reaches 1, the
		// clamped lerp jumps straight to the target.
		float newAlpha = Mathf.Lerp(glowImage.color.a, glowAlpha, glowLerpSpeed * Time.deltaTime);
		glowImage.color = new Color(glowImage.color.r, glowImage.color.g, glowImage.color.b, newAlpha);
	}
	
	public void Toggle() {
		SoundManager.PlayParentedSound(toggleSound, gameObject);
		
		if (!Activated) {
			Activate();
		} else {
			Deactivate();
		}
	}
	
	/// <summary>
	/// The callback deactivates every other slot, and each of those tells PowerUpManager to switch
	/// its power-up off.
	/// </summary>
	public void Activate() {
		ButtonImage.color = onColor;
		PowerUpManager.TogglePowerUp(powerUp, true);
		
		inventory.InventoryPowerUpActivated(this);
	}
	
	public void Deactivate() {
		ButtonImage.color = offColor;
		PowerUpManager.TogglePowerUp(powerUp, false);
	}
	
	public void SetQuantity(int amount) {
		quantityText.text = amount.ToString();
	}
}
