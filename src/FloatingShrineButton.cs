/*
 * On Awake, decides whether the shrine button shows: it always shows if either world has lucky
 * summons, it is hidden below 1000 money, and otherwise it shows only when the static counter is
 * zero. GoToShrine disables input, sets the static flag and loads the main menu.
 */
using UnityEngine;

public class FloatingShrineButton : MonoBehaviour
{
	public static bool openShrineWhenEnteringShop;
	public int hideTimes = 2;

	private static int appearances = 0;
	
	private void Awake ()
	{
		if (InfiniteDataManager.GetLuckySummons (ShrineShop.forestWorldName) > 0 ||
			InfiniteDataManager.GetLuckySummons (ShrineShop.halloweenWorldName) > 0) {
			return;
		}
		
		int moneyAmount = InfiniteDataManager.GetMoneyAmount ();
		if (moneyAmount < 1000) {
			gameObject.SetActive (false);
			appearances = 0;
			return;	
		}
		// With hideTimes at 2, the counter runs 0, 1, 2 and then resets, so the button shows on
		// one Awake in three.
		if (appearances != 0) {
			gameObject.SetActive (false);
		}
		appearances++;
		if (appearances > hideTimes) {
			appearances = 0;
		}
	}

	public void GoToShrine ()
	{
			EventSystemInputManager.ToggleInput (false);
			openShrineWhenEnteringShop = true;
			LoadingScreen.instance.Activate ("Main Menu");
	}
}
