/*
 * Shows one world's name, score bonus and next level-up price, and runs a purchase that places the
 * newly unlocked element under an animated anchor. worldLevel is loaded at Start; level n costs
 * unlockableElements[n - 1].price, and the world is maxed once the level exceeds the array length.
 * The input blocker stays on after a purchase until EnableInput is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldUI : MonoBehaviour
{
    public float spiritCoinOffsetWidth;
    public string worldName;
    public string sceneName;
    public Text worldNameText;
    public Text scoreBonusText;
    public LevelUpElement[] unlockableElements;
    int worldLevel;
    public MoneyText moneyText;
    public GameObject inputBlocker;
    public Animator levelUpAnimator;
    public Text levelUpElementText;
    public Text priceText;
    LevelUpElement previousElement;
    public Transform levelUpElementParent;
    public Transform spiritCoin;
    Vector3 spiritCoinStartPosition;

    public int LevelUpCost
    {
        get
        {
            if(worldLevel > unlockableElements.Length)
            {
                return -1;
            }
            else
            {
                return unlockableElements[worldLevel - 1].price;
            }
        }
    }

    bool LevelMaxed
    {
        get
        {
            return worldLevel > unlockableElements.Length;
        }
    }

    void Start()
    {
        spiritCoinStartPosition = spiritCoin.transform.position;
        worldLevel = InfiniteDataManager.GetWorldLevel(worldName);
        RefreshElements();
    }

    public void StartPlaying()
    {
        inputBlocker.SetActive(true);
        LoadingScreen.instance.Activate(sceneName);
    }

    public void LevelUpWorld()
    {
        int playerAmount = InfiniteDataManager.GetMoneyAmount();
        // When maxed, LevelUpCost is -1, so the balance test passes and LevelMaxed stops the
        // purchase.
        if(playerAmount < LevelUpCost || LevelMaxed)
        {
            return;
        }
        // The element lookup and the charge use the level before UpgradeWorld raises it: at level
        // 2, element 1 is shown and its price deducted.
        levelUpElementText.text = unlockableElements[worldLevel - 1].name;
        AttachLevelUpElementToAnimation();
        int newAmount = InfiniteDataManager.AddMoney(-LevelUpCost);
        if(moneyText)
        {
            moneyText.UpdateText(newAmount);
        }
        worldLevel = InfiniteDataManager.UpgradeWorld(worldName);
        RefreshElements();
        inputBlocker.SetActive(true);
        levelUpAnimator.SetBool("Visible", true);
    }

    void AttachLevelUpElementToAnimation()
    {        
        if (previousElement)
        {
            previousElement.gameObject.SetActive(false);
            previousElement.transform.parent = null;
        }        
        previousElement = unlockableElements[worldLevel - 1];
        previousElement.transform.parent = levelUpElementParent;
        previousElement.transform.localScale = Vector3.one;
        previousElement.transform.localPosition = Vector3.zero;
        previousElement.gameObject.SetActive(true);
    }

    public void RefreshElements()
    {
        worldNameText.text = worldName;
        scoreBonusText.text = "Score Bonus x" + worldLevel;
        if(!LevelMaxed)
        {
            priceText.text = unlockableElements[worldLevel - 1].price.ToString();
        }
        else
        {
            priceText.text = "MAX";
        }
        // Each character under four shifts the coin right by one offset width, so a
        // three-character price moves it one width.
        int charactersToIgnore = 4 - priceText.text.Length;
        spiritCoin.position = spiritCoinStartPosition + Vector3.right * spiritCoinOffsetWidth * charactersToIgnore;
    }

    public void EnableInput()
    {
        inputBlocker.SetActive(false);
    }
}
