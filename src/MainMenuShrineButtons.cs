/*
 * Shows either the normal or the disco shrine button. The choice is recomputed at Start and again
 * each time the main menu object goes from inactive to active, which mainMenuWasOn detects from
 * frame to frame.
 */
using UnityEngine;

public class MainMenuShrineButtons : MonoBehaviour {

    public GameObject mainMenu;
    public GameObject normalButton, discoButton;
    bool mainMenuWasOn = true;

	void Start () {
        Initialize();
	}
	
	void Update () {
        if (!mainMenuWasOn && mainMenu.activeSelf)
            Initialize();
        mainMenuWasOn = mainMenu.activeSelf;
    }

    void Initialize()
    {
        // Disco is chosen when either world has lucky summons left, when a free summon is
        // available or when the player holds at least 1000 money.
        ToggleButtons(
            InfiniteDataManager.GetLuckySummons(ShrineShop.forestWorldName) > 0
            || InfiniteDataManager.GetLuckySummons(ShrineShop.halloweenWorldName) > 0
            || InfiniteHelpers.IsFreeSummonAvailable()
            || InfiniteDataManager.GetMoneyAmount() >= 1000);
    }

    void ToggleButtons(bool discoOn)
    {
        discoButton.SetActive(discoOn);
        normalButton.SetActive(!discoOn);
    }
}
