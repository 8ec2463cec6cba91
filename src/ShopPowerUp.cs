/*
 * A single shop entry that holds its price, prefab and quantity label. In Awake it finds the
 * ShopPowerUpSelector on its parent, and it passes taps on to that selector. IncreaseQuantity
 * parses the label and adds one, so the label must hold an integer, as SetQuantity writes.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopPowerUp : MonoBehaviour
{
	public int price;
	public Transform powerUpPrefab;
	public Text quantityText;
	public RectTransform rectTransform;
	public Animator animator;
	public string sbAnimation;
	
	private ShopPowerUpSelector powerUpSelector;
	
	private void Awake()
	{
		powerUpSelector = transform.parent.GetComponent<ShopPowerUpSelector>();
	}
	
	public void SelectPowerUp()
	{
		powerUpSelector.SelectPowerUp(this);
	}
	
	public void SetQuantity(int amount)
	{
		quantityText.text = amount.ToString();
	}
	
	public void IncreaseQuantity()
	{
		quantityText.text = (int.Parse(quantityText.text)+1).ToString();
	}
	
	public void ActivateBuyAnimation()
	{
		IncreaseQuantity();
		animator.Play("Power Up Bought", -1, 0f);
	}
}
