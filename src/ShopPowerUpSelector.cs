/*
 * Runs a horizontally scrolled power-up carousel in which the entry nearest the scroll centre is
 * selected. Each physics step picks the active entry closest to the negated scroll position, and
 * eases the scroll toward it while the mouse button is up. Tapping another entry selects it
 * directly and pauses automatic reselection for buttonLockTime. Tapping the selected entry buys it
 * if karma covers the price: particles are emitted, karma is spent, the power-up is granted and
 * its quantity increases.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopPowerUpSelector : MonoBehaviour
{
	public Animator sbAnimator;
	public MapKarmaManager mapKarmaManager;
	public float lerpSpeed = 1f;
	public float minDistanceForChange = 1f;
	public float buttonLockTime = 0.2f;
	public List<ShopPowerUp> powerUps;
	public RectTransform scrollParent;
	private ShopPowerUp selectedPowerUp;
	private bool buttonLock;
	
	public Text powerUpText;
	public Text priceText;
	
	public ShopParticles[] buyParticles;
	
	private void Start()
	{
		DetermineTargetPowerUp();
	}
	
	public void CenterOnTargetPowerUp()
	{
		DetermineTargetPowerUp(false);
		if(selectedPowerUp)
		{
			// Snaps at once, unlike the eased scroll in FixedUpdate.
			scrollParent.anchoredPosition = new Vector2(-selectedPowerUp.rectTransform.anchoredPosition.x, scrollParent.anchoredPosition.y);
		}
	}
	
	private void FixedUpdate()
	{
		DetermineTargetPowerUp();
		
		if(Input.GetMouseButton(0) || !selectedPowerUp)
		{
			return;
		}
		
		if(!selectedPowerUp)
			return;
		
		Vector2 target = new Vector2(-selectedPowerUp.rectTransform.anchoredPosition.x, scrollParent.anchoredPosition.y);
		scrollParent.anchoredPosition = Vector2.Lerp(scrollParent.anchoredPosition, target, lerpSpeed * Time.fixedDeltaTime);
	}
	
	private void DetermineTargetPowerUp(bool playSound=true)
	{
		// During the lock a tapped entry stays selected even if it is not yet the nearest to the
		// centre.
		if(buttonLock)
			return;
		
		float minDistance = float.PositiveInfinity;
		ShopPowerUp target = null;
		for(int i = 0; i < powerUps.Count; i++)
		{
			ShopPowerUp powerUp = powerUps[i];
			if(!powerUp.gameObject.activeSelf)
				continue;
			
			// Distance is |scroll x + entry x|: with the scroll at −200, an entry at 200 scores 0
			// and one at 300 scores 100.
			float distance = DistanceFromPowerUpRect(powerUp.rectTransform);
			if(distance < minDistance)
			{
				minDistance = distance;
				target = powerUp;
			}
		}
		
		if(selectedPowerUp != target)
		{
			SetSelection(target, playSound);
		}
	}
	
	private float DistanceFromPowerUpRect(RectTransform powerUpRect)
	{
		return Mathf.Abs(scrollParent.anchoredPosition.x + powerUpRect.anchoredPosition.x);
	}
	
	public void SetTarget(ShopPowerUp newTarget)
	{
		SetSelection(newTarget);
		buttonLock = true;
		Invoke("UnlockButtonLock", buttonLockTime);
	}
	
	public void SelectPowerUp(ShopPowerUp shopPowerUp)
	{
		if(shopPowerUp == selectedPowerUp)
		{
			BuyPowerUp();
		}
		else
		{
			SetTarget(shopPowerUp);
		}
	}
	
	private void UnlockButtonLock()
	{
		buttonLock = false;
	}
	
	private void SetSelection(ShopPowerUp powerUp, bool playSound=true)
	{
		if(playSound)
		{
			SoundManager.PlayParentedSound("Menu/Shop/Swap Item", gameObject);
		}
		
		selectedPowerUp = powerUp;
		sbAnimator.Play(selectedPowerUp.sbAnimation);
		
		if(priceText)
		{
			priceText.text = powerUp.price.ToString();
		}
		
		if(powerUpText)
		{
			powerUpText.text = powerUp.powerUpPrefab.name;
		}
	}
	
	public void BuyPowerUp()
	{
		// Compares against the saved total, not the number still counting down on screen.
		if(mapKarmaManager.CurrentKarma < selectedPowerUp.price)
		{
			SoundManager.PlayParentedSound("Menu/Shop/No Money", gameObject);
			return;
		}
		
		for(int i = 0; i < buyParticles.Length; i++)
		{
			ShopParticles p = buyParticles[i];
			p.particleSystem.Emit(p.emission);
		}
		SoundManager.PlayParentedSound("Buy Item", gameObject);
		mapKarmaManager.LoseKarma(selectedPowerUp.price);
		
		PowerUpManager.GrantPowerUp(selectedPowerUp.powerUpPrefab);
		selectedPowerUp.ActivateBuyAnimation();
	}
}
