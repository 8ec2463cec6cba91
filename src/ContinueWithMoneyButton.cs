/*
 * Lets the player spend spirits to continue, each use charging the next entry in costs.
 * PayToContinue ignores presses the player can't afford; otherwise it deducts, continues the game
 * and, after disableDelay seconds, shows the next cost or disables the button once costs run out.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContinueWithMoneyButton : MonoBehaviour 
{
	public int[] costs;

	public SpriteRenderer spirit;

	public SpriteRenderer spiritGlow;

	public Text costText;

	public Color disableColor;

	public Button button;

	public MoneyText moneyText;

	public GameObject rayCastBlocker;

	private int costIndex;

	public float disableDelay = 3;

	public void PayToContinue()
	{
		int money = InfiniteDataManager.GetMoneyAmount();

		if(money < costs[costIndex])
		{
			return;
		}

		moneyText.UpdateText(InfiniteDataManager.AddMoney(-costs[costIndex]));

		Camera.main.GetComponent<InfiniteScoreManager>().RefreshMoney();

		//Increasing the index so the next cost is used.
		costIndex++;

		Camera.main.GetComponent<DeathScreen>().ContinueGame();

		rayCastBlocker.SetActive(true);

		// Example: with three costs, the third paid continue makes costIndex 3 and schedules
		// Disable instead of another price.
		if(costIndex >= costs.Length)
		{
			Invoke("Disable", disableDelay);
		}
		else
		{
			Invoke("UpdateCostText", disableDelay);
		}
	}

	private void UpdateCostText()
	{
		costText.text = costs[costIndex].ToString();
	}

	public void Enable()
	{
		costText.text = costs[costIndex].ToString();
	
		spirit.color = Color.white;
		spiritGlow.color = Color.white;
		costText.color = Color.white;
		button.GetComponent<Image>().color = Color.white;
		button.interactable = true;
	}

	public void Disable()
	{
		spirit.color = disableColor;
		spiritGlow.color = disableColor;
		costText.color = disableColor;
		button.GetComponent<Image>().color = disableColor;
		button.interactable = false;
		costText.text = "----";
	}
}
