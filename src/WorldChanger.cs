/*
 * Drives the world selection menu: one world's background is active at a time, and that world sets
 * the name, score multiplier, level-up price and ambience shown. ChangeWorld cycles the active
 * background and refreshes the buttons, lock and requirement hints. LevelUpWorld charges spirits
 * and blocks input. Animation events relayed by WorldLevelUpAnimationEvents then call
 * AnimateUpgradeElement and ContinueUpgradeProcess to show each unlocked element, then a score
 * card, then close.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class WorldChanger : TranslatableElement
{
    public float spiritCoinOffsetWidth;
    public List<MenuWorld> worlds;
    public List<GameObject> worldButtons;
    public Text worldNameText;
    public Text scoreBonusText;
    public Text levelUpWorldNameText;
    public Text levelUpScoreBonusText;
    public Text levelUpElementText;
    public Text priceText;
    public Transform levelUpElementParent;
    public Transform spiritCoin;
    Vector3 spiritCoinStartPosition;
    public GameObject levelUpScoreObject;
    public GameObject levelUpInfoObject;
    int upgradeElementIndex;
    GameObject previousElement;
    GameObject eventSystem;
    public Animator levelUpBackgroundAnimator;
    public Animator levelUpAnimator;
    public MoneyText moneyText;
    public float levelUpButtonDisableTime = 1f;
    public Button levelUpButton;
    public MoreSpiritsPopup moreSpiritsPopup;
    public Text sewerRequirementsText;
    public int russianSewerFontSize;     

    /// <summary>
    /// First world whose background is active; null when none is.
    /// </summary>
    MenuWorld ActiveWorld
    {
        get
        {
            for (int i = 0; i < worlds.Count; i++)
            {
                if (worlds[i].background.activeSelf)
                {
                    return worlds[i];
                }
            }

            return null;
        }
    }

    /// <summary>
    /// Cost of raising the active world from WorldLevel, read from group WorldLevel - 1. It returns
    /// -1 once the level passes the group count, for example 3 groups at level 4.
    /// </summary>
    public int LevelUpCost
    {
        get
        {
            MenuWorld world = ActiveWorld;
            if (world.WorldLevel > world.levelUpElements.Count)
            {
                return -1;
            }
            else
            {
                return world.levelUpElements[world.WorldLevel - 1].cost;
            }
        }
    }

    bool LevelMaxed
    {
        get
        {
            return LevelUpCost < 0;
        }
    }

    LevelUpElementGroup NextLevelUpGroup
    {
        get
        {
            return ActiveWorld.levelUpElements[ActiveWorld.WorldLevel - 1];
        }
    }

    /// <summary>
    /// Translation key for the bonus line. ChangeWorld sets Coming soon for worlds past the first
    /// two, which also suppresses the multiplier.
    /// </summary>
    string scoreString = "Score";
    string stopMusicEvent = "Fubu/Stop Music";

    /// <summary>
    /// Starts on worlds[0] and steps forward up to four times to return to the world last played.
    /// If no step matches, the menu stays where the fourth step left it.
    /// </summary>
    void Start()
    {
        eventSystem = GameObject.FindGameObjectWithTag("Event System");
        spiritCoinStartPosition = spiritCoin.transform.position;
        UpdateLevelUpPrice();
        SoundManager.PlaySound(stopMusicEvent);
        SoundManager.PlaySound(worlds[0].ambienceEvent);

        if(LevelMaxed)
        {
            levelUpButton.gameObject.SetActive(false);
        }
        string previousWorld = InfiniteDataManager.GetPreviousWorld();
        if (previousWorld == null)
        {
            return;
        }

        int switchCount = 0;
        while (switchCount < 4)
        {
            if (ActiveWorld.worldName == previousWorld)
            {
                break;
            }
            ChangeWorld(1);
            switchCount++;
        }
    }

    void Update()
    {
        HandleLevelUpButtonDisabling();
    }

    /// <summary>
    /// Runs each frame. A maxed world plays the button's Dead animation and schedules its removal
    /// after levelUpButtonDisableTime; any other world cancels pending removals and shows the
    /// button again.
    /// </summary>
    void HandleLevelUpButtonDisabling()
    {
        if(LevelMaxed)
        {
            levelUpButton.GetComponent<Animator>().SetBool("Dead", true);
            Invoke("DisableLevelUpButton", levelUpButtonDisableTime);
        }
        else
        {
            CancelInvoke("DisableLevelUpButton");
            levelUpButton.gameObject.SetActive(true);
        }
    }

    void DisableLevelUpButton()
    {
        levelUpButton.gameObject.SetActive(false);
    }

    void ToggleInput(bool value)
    {
        eventSystem.SetActive(value);
    }

    /// <summary>
    /// Saves the world so Start can return to it next time, then loads its scene.
    /// </summary>
    public void StartPlaying()
    {
        InfiniteDataManager.SetPreviousWorld(ActiveWorld.worldName);
        LoadingScreen.instance.Activate(ActiveWorld.sceneName);
    }

    public void LevelUpWorld()
    {
        int playerAmount = InfiniteDataManager.GetMoneyAmount();
        int levelUpCost = LevelUpCost;

        // Checked before the balance because LevelUpCost is -1 when maxed and would pass any
        // balance comparison.
        if (LevelMaxed)
        {
            return;
        }
        if (playerAmount < levelUpCost)
        {
            moreSpiritsPopup.Open();
            return;
        }

        int newAmount = InfiniteDataManager.AddMoney(-levelUpCost);
        moneyText.UpdateText(newAmount);
        // The element index restarts for the animation sequence, and input stays off until an
        // animation event calls EnableInput.
        upgradeElementIndex = 0;
        ToggleInput(false);
        ActiveWorld.LevelUp();
        levelUpBackgroundAnimator.SetBool("Visible", true);
        levelUpInfoObject.SetActive(true);
        InfiniteDataManager.ReportWorldUpgrade();
    }


    /// <summary>
    /// Index WorldLevel - 2 is one below NextLevelUpGroup's index: the group just bought, once
    /// LevelUp has raised the level by one. At level 3 after the upgrade, group 1's elements are
    /// shown.
    /// </summary>
    public void AnimateUpgradeElement()
    {
        GameObject nextElement = ActiveWorld.levelUpElements[ActiveWorld.WorldLevel - 2].elements[upgradeElementIndex];
        AttachLevelUpElementToAnimation(nextElement);
        levelUpAnimator.SetBool("Visible", true);
    }

    /// <summary>
    /// Shows one element at a time: the previous one is hidden and detached before the next is
    /// placed at the anchor with unit scale.
    /// </summary>
    void AttachLevelUpElementToAnimation(GameObject nextElement)
    {
        TranslateUIText(levelUpElementText, nextElement.name);
        if (previousElement)
        {
            previousElement.gameObject.SetActive(false);
            previousElement.transform.parent = null;
        }
        previousElement = nextElement;
        previousElement.transform.parent = levelUpElementParent;
        previousElement.transform.localScale = Vector3.one;
        previousElement.transform.localPosition = Vector3.zero;
        previousElement.gameObject.SetActive(true);
    }

    public void EnableInput()
    {
        ToggleInput(true);
    }

    /// <summary>
    /// Switches to the neighbour of the active world, wrapping around. With 3 worlds, +1 from index
    /// 2 gives 0, and -1 from 0 gives 2. With no active background the result is index 0; every
    /// background is turned off during the search.
    /// </summary>
    public void ChangeWorld(int direction)
    {
        int currentlyActiveIndex = 0;
        for (int i = 0; i < worlds.Count; i++)
        {
            if (worlds[i].background.activeSelf)
            {
                currentlyActiveIndex = i + direction;
                if(currentlyActiveIndex >= worlds.Count)
                {
                    currentlyActiveIndex = 0;
                }
                if(currentlyActiveIndex < 0)
                {
                    currentlyActiveIndex = worlds.Count - 1;
                }
            }
            worlds[i].background.SetActive(false);
        }

        worlds[currentlyActiveIndex].background.SetActive(true);
        // Only the first two worlds get play and level-up buttons.
        bool buttonsActive = currentlyActiveIndex < 2;
        scoreString = buttonsActive ? "Score" : "Coming soon";

        for(int i = 0; i < worlds.Count; i++)
        {
            if(worlds[i].requirementInfo)
            {
                worlds[i].requirementInfo.SetActive(false);
            }

            if(worlds[i].lockObject)
            {
                worlds[i].lockObject.SetActive(false);
            }
        }

        // The requirement hint shows while the required world's level is unmet. Once met, the lock
        // shows until this world is unlocked.
        if(worlds[currentlyActiveIndex].requirementInfo)
        {
            bool levelIsMet = InfiniteDataManager.GetWorldLevel(worlds[currentlyActiveIndex].requirements.worldName) >= worlds[currentlyActiveIndex].requirements.requiredLevel;
            worlds[currentlyActiveIndex].requirementInfo.SetActive(!levelIsMet);
            if(levelIsMet)
            {
                worlds[currentlyActiveIndex].lockObject.SetActive(!InfiniteDataManager.IsWorldUnlocked(worlds[currentlyActiveIndex].worldName));
            }
        }

        ToggleWorldButtons(buttonsActive);
        SoundManager.PlaySound(stopMusicEvent);
        SoundManager.PlaySound(worlds[currentlyActiveIndex].ambienceEvent);
    }


    void ToggleWorldButtons(bool worldAvailable)
    {
        for (int i = 0; i < worldButtons.Count; i++)
        {
            worldButtons[i].SetActive(worldAvailable);
        }
        UpdateLevelUpPrice();
        UpdateContent();
    }

    public override void UpdateContent()
    {
        TranslateUIText(sewerRequirementsText, sewerRequirementsText.gameObject.name);
        TranslateUIText(worldNameText, ActiveWorld.worldName);
        // The Russian override comes after TranslateUIText, which would otherwise reset the font
        // size.
        if(TranslationManager.Instance.language == "ru")
        {
            worldNameText.fontSize = russianSewerFontSize;
        }
        TranslateUIText(scoreBonusText, scoreString);
        // Compares the key, not the translated text; level 2 gives the translated Score plus "
        // x2".
        if (scoreString == "Score")
        {
            scoreBonusText.text += " x" + ActiveWorld.WorldLevel;
        }
    }

    /// <summary>
    /// Advances the upgrade sequence once per element animation. With 2 elements, call 1 shows
    /// element 1 and call 2 shows the score card, since the index equals the length. Call 3 goes
    /// past the length, so it refreshes the labels and closes the background.
    /// </summary>
    public void ContinueUpgradeProcess()
    {
        upgradeElementIndex++;
        if (upgradeElementIndex > ActiveWorld.levelUpElements[ActiveWorld.WorldLevel - 2].elements.Length)
        {
            UpdateContent();
            UpdateLevelUpPrice();
            levelUpBackgroundAnimator.SetBool("Visible", false);
        }
        else if (upgradeElementIndex >= ActiveWorld.levelUpElements[ActiveWorld.WorldLevel - 2].elements.Length)
        {
            TranslateUIText(levelUpWorldNameText, ActiveWorld.worldName);
            TranslateUIText(levelUpScoreBonusText, "Score");
            levelUpScoreBonusText.text += " x" + ActiveWorld.WorldLevel;
            levelUpInfoObject.SetActive(false);
            levelUpScoreObject.SetActive(true);
            AttachLevelUpElementToAnimation(levelUpScoreObject);
            levelUpAnimator.SetBool("Visible", true);
        }
        else
        {
            AnimateUpgradeElement();
        }
    }

    /// <summary>
    /// Shifts the coin right by spiritCoinOffsetWidth for each character under four. A price of 250
    /// or MAX shifts one width, 1000 none, and a five-character price shifts left.
    /// </summary>
    void UpdateLevelUpPrice()
    {
        if (!LevelMaxed)
        {
            priceText.text = NextLevelUpGroup.cost.ToString();
        }
        else
        {
            priceText.text = "MAX";
        }
        int charactersToIgnore = 4 - priceText.text.Length;
        spiritCoin.position = spiritCoinStartPosition + Vector3.right * spiritCoinOffsetWidth * charactersToIgnore;
    }
}
