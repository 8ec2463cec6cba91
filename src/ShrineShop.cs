/*
 * Runs the summon shrine: it builds a weighted pool of characters, draws one per purchase, stages
 * it under the buy animator and reports it through the buy info panel. PopulatePrizes filters the
 * authored list by the active summon kind and turns weights into running totals that
 * GetRandomPrize searches. Buy charges spirits or spends a lucky summon, hides the buttons and
 * schedules ShowPrizeObjects. Animation events relayed by ShrineShopAnimationEvents drive the
 * prize's particles and set waitingForInput. Update then waits for input and schedules
 * ShowButtons, which restores the buttons, re-enables the event system and repopulates the pool.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using System;

public class ShrineShop : MonoBehaviour
{
    /// <summary>
    /// Tags each authored character so a themed summon can restrict the pool to one group.
    /// </summary>
    public enum ShrineShopCharacterGroup
    {
        all,
        basic,
        halloween,
        sewer
    }
    /// <summary>
    /// Filter used by PopulatePrizes; returning false keeps the character out of the draw pool.
    /// </summary>
    private delegate bool CheckCharacterForPopulation(CharacterAndProbability characterAndProbability);

    /// <summary>
    /// Keys passed to InfiniteDataManager for lucky-summon counts and compared against the string
    /// Buy receives.
    /// </summary>
    public static string forestWorldName = "Forest";
    public static string halloweenWorldName = "Halloween";
    public static string sewerWorldName = "Sewer";

    public float buyAnimationDelay;
    public float buttonAppearDelay;
    public ShrineBuyInfo buyInfo;
    public Animator buyAnimator;
    public Animator backAnimator;
    public Animator donateAnimator;
    public Animator vortexAnimator;
    public Animator freeSummonAnimator;
    public Animator luckySummonAnimator;
    public Animator halloweenSummonAnimator;
    public Animator sewerSummonAnimator;
    /// <summary>
    /// Spirit cost of a paid summon, charged only when no free or lucky button is active.
    /// </summary>
    public int price;
    /// <summary>
    /// Last drawn character. It stays under buyAnimator until the next Buy detaches and hides it,
    /// and the animation-event handlers act on it.
    /// </summary>
    ShrineShopCharacter previousPrize;
    public List<ShrineShopCharacter> prizes;
    /// <summary>
    /// Set by an animation event once the reveal finishes; Update ignores input until then.
    /// </summary>
    bool waitingForInput;
    public GameObject eventSystem;
    public CharacterSelector characterSelector;
    public MoneyText moneyText;
    public CharacterDisplayer characterDisplayer;
    /// <summary>
    /// Level returned by SkinReceived for the last prize, shown by buyInfo after the buy delay.
    /// </summary>
    int previousLevel;
    public Button summonButton;
    public MoreSpiritsPopup moreSpiritsPopup;
    
    /// <summary>
    /// Authored weights, left untouched here because PopulatePrizes works on copies.
    /// </summary>
    public List<CharacterAndProbability> characterProbabilities;
    /// <summary>
    /// Filtered copies whose weight holds a running total, so the last entry's weight equals
    /// totalWeightForCharacters.
    /// </summary>
    private List<CharacterAndProbability> legalCharacters;
    private float totalWeightForCharacters;

    /// <summary>
    /// Lucky pool: only characters weighted below 1.
    /// </summary>
    private bool CheckCharacterForLuckySummon(CharacterAndProbability characterAndProbability)
    {
        return characterAndProbability.weight < 1f;
    }

    private bool CheckCharacterForHalloweenSummon(CharacterAndProbability characterAndProbability)
    {
        return characterAndProbability.group == ShrineShopCharacterGroup.halloween;
    }

    private bool CheckCharacterForNormalSummon(CharacterAndProbability characterAndProbability)
    {
        return true;
    }

    private bool CheckCharacterForSewerSummon(CharacterAndProbability characterAndProbability)
    {
        return characterAndProbability.group == ShrineShopCharacterGroup.sewer;
    }

    /// <summary>
    /// Rebuilds legalCharacters for the summon kind in effect and swaps the matching button in for
    /// the free one. The filter is chosen by lucky-summon counts, with Halloween ahead of Forest
    /// ahead of Sewer.
    /// </summary>
    void PopulatePrizes()
    {
        // Cleared on reuse so repopulating after each summon leaves no old entries.
        if (legalCharacters == null)
        {
            legalCharacters = new List<CharacterAndProbability>();
        }
        else
        {
            legalCharacters.Clear();
        }

        CheckCharacterForPopulation checkPopulationFunction = CheckCharacterForNormalSummon;

        if (InfiniteDataManager.GetLuckySummons(ShrineShop.halloweenWorldName) > 0)
        {
            checkPopulationFunction = CheckCharacterForHalloweenSummon;
            freeSummonAnimator.gameObject.SetActive(false);
            halloweenSummonAnimator.gameObject.SetActive(true);
        }
        else if (InfiniteDataManager.GetLuckySummons(ShrineShop.forestWorldName) > 0)
        {
            checkPopulationFunction = CheckCharacterForLuckySummon;
            freeSummonAnimator.gameObject.SetActive(false);
            luckySummonAnimator.gameObject.SetActive(true);
        }
        else if (InfiniteDataManager.GetLuckySummons(ShrineShop.sewerWorldName) > 0)
        {
            checkPopulationFunction = CheckCharacterForSewerSummon;
            freeSummonAnimator.gameObject.SetActive(false);
            sewerSummonAnimator.gameObject.SetActive(true);
        }

        totalWeightForCharacters = 0f;
        for (int i = 0; i < characterProbabilities.Count; i++)
        {
            if (!checkPopulationFunction(characterProbabilities[i]))
            {
                continue;
            }
            totalWeightForCharacters += characterProbabilities[i].weight;
            // Copies let the running-total pass below overwrite weight without touching the
            // authored entries; group is not copied.
            legalCharacters.Add(new CharacterAndProbability());
            legalCharacters[legalCharacters.Count - 1].characterName = characterProbabilities[i].characterName;
            legalCharacters[legalCharacters.Count - 1].weight = characterProbabilities[i].weight;
        }

        // Turns weights into running totals: weights 2, 3 and 5 become 2, 5 and 10, with a total
        // of 10.
        float previousSummationSlice = 0f;
        for(int i = 0; i < legalCharacters.Count; i++)
        {
            previousSummationSlice += legalCharacters[i].weight;
            legalCharacters[i].weight = previousSummationSlice;
        }
    }

    /// <summary>
    /// Draws a float between 0 and the total and returns the first entry whose running total
    /// reaches it, matched to a prize object by name. With totals 2, 5 and 10, a draw of 4.2 picks
    /// the second character. If no prize has that name, the search moves on to later entries; null
    /// comes back when nothing matches or the pool is empty.
    /// </summary>
    ShrineShopCharacter GetRandomPrize()
    {
        float randomRay = UnityEngine.Random.Range(0f, totalWeightForCharacters);
        for (int i = 0; i < legalCharacters.Count; i++)
        {
            if(legalCharacters[i].weight >= randomRay)
            {
                for(int j = 0; j < prizes.Count; j++)
                {
                    if(prizes[j].name == legalCharacters[i].characterName)
                    {
                        return prizes[j];
                    }
                }
            }
        }
        return null;
    }

    /// <summary>
    /// Shows the free summon button when available, then builds the pool that Buy draws from.
    /// </summary>
    public void InitializeShop()
    {
        if(InfiniteHelpers.IsFreeSummonAvailable())
        {
            freeSummonAnimator.gameObject.SetActive(true);
        }
        PopulatePrizes();
    }

    void TurnFreeSummonOff()
    {
        freeSummonAnimator.gameObject.SetActive(false);
    }

    /// <summary>
    /// True when none of the free, lucky, Halloween or sewer buttons are active, meaning a summon
    /// costs spirits.
    /// </summary>
    bool NormalSummonActive
    {
        get
        {
            return !freeSummonAnimator.gameObject.activeSelf && !luckySummonAnimator.gameObject.activeSelf && !halloweenSummonAnimator.gameObject.activeSelf && !sewerSummonAnimator.gameObject.activeSelf;
        }
    }

    /// <summary>
    /// Summons one character. luckySummon names the world whose lucky summon is spent; a paid
    /// summon ignores it.
    /// </summary>
    public void Buy(string luckySummon)
    {
        // Paid path: with too few spirits the popup opens and nothing else happens.
        if (NormalSummonActive)
        {
            int playerAmount = InfiniteDataManager.GetMoneyAmount();
            if (playerAmount < price)
            {
                moreSpiritsPopup.Open();
                return;
            }

        }
        else
        {
            // Free or lucky path: only a world-name match spends a summon, so any other string
            // spends nothing here.
            if (luckySummon == ShrineShop.halloweenWorldName)
            {
                InfiniteDataManager.UseLuckySummons(ShrineShop.halloweenWorldName);
            }

            else if (luckySummon == ShrineShop.forestWorldName)
            {
                InfiniteDataManager.UseLuckySummons(ShrineShop.forestWorldName);
            }

            else if (luckySummon == ShrineShop.sewerWorldName)
            {
                InfiniteDataManager.UseLuckySummons(ShrineShop.sewerWorldName);
            }
        }

        ShrineShopCharacter chosenPrize = GetRandomPrize();
        // Detaches and hides the previous prize so only one character sits under the buy animator.
        if (previousPrize)
        {
            previousPrize.transform.parent = null;
            previousPrize.gameObject.SetActive(false);
        }

        // Resets the local transform so the prize lines up with the animated anchor wherever it
        // was left.
        chosenPrize.transform.parent = buyAnimator.transform;
        chosenPrize.transform.localPosition = Vector3.zero;
        chosenPrize.transform.rotation = Quaternion.identity;
        chosenPrize.gameObject.SetActive(true);
        chosenPrize.transform.localScale = Vector3.one;
        // Particles start paused; ShowPrizeParticles resumes them from an animation event.
        chosenPrize.StopEmission();

        backAnimator.SetBool("Visible", false);
        donateAnimator.SetBool("Visible", false);
        freeSummonAnimator.SetBool("Visible", false);
        luckySummonAnimator.SetBool("Visible", false);
        halloweenSummonAnimator.SetBool("Visible", false);
        sewerSummonAnimator.SetBool("Visible", false);
        // ShowPrizeObjects reads previousPrize, which is assigned on the next line before the
        // delayed call runs.
        Invoke("ShowPrizeObjects", buyAnimationDelay);
        previousPrize = chosenPrize;
        // Turning off the event system blocks UI input until DisableRaycastBlocker runs after the
        // buttons return.
        eventSystem.SetActive(false);

        previousLevel = InfiniteDataManager.SkinReceived(chosenPrize.name);
        characterSelector.Initialize();
        characterDisplayer.SelectCharacter(chosenPrize.name);

        // The buttons were only told to hide, not deactivated, so this gives the same answer as
        // the check at the start.
        if (NormalSummonActive)
        {
            moneyText.UpdateText(InfiniteDataManager.AddMoney(-price));
        }
        else
        {
            // A free or lucky summon stamps the gift time, restarting the free summon cooldown.
            InfiniteDataManager.SetPreviousFreeGiftTime(DateTime.Now);
        }
        Invoke("TurnFreeSummonOff", 2f);
    }

    /// <summary>
    /// Runs after buyAnimationDelay: starts the vortex and prize animations and shows the drawn
    /// character's name and level.
    /// </summary>
    void ShowPrizeObjects()
    {
        vortexAnimator.SetTrigger("Buy");
        buyAnimator.SetTrigger("Buy");
        buyInfo.Activate(previousPrize.name, previousLevel);
    }

    /// <summary>
    /// Deactivates lucky buttons whose count has reached zero before fading the rest back in.
    /// </summary>
    void ShowButtons()
    {
        if(InfiniteDataManager.GetLuckySummons(halloweenWorldName) < 1)
        {
            halloweenSummonAnimator.gameObject.SetActive(false);
        }

        if(InfiniteDataManager.GetLuckySummons(forestWorldName) < 1)
        {
            luckySummonAnimator.gameObject.SetActive(false);
        }

        if(InfiniteDataManager.GetLuckySummons(sewerWorldName) < 1)
        {
            sewerSummonAnimator.gameObject.SetActive(false);
        }

        sewerSummonAnimator.SetBool("Visible", true);
        halloweenSummonAnimator.SetBool("Visible", true);
        luckySummonAnimator.SetBool("Visible", true);
        backAnimator.SetBool("Visible", true);
        donateAnimator.SetBool("Visible", true);
        Invoke("DisableRaycastBlocker", buyAnimationDelay);
        // The filter is chosen again, since the summon just made may have used the last lucky
        // summon.
        PopulatePrizes();
    }

    void DisableRaycastBlocker()
    {
        eventSystem.SetActive(true);
    }

    void Update()
    {
        // The paid summon button stays disabled while the free summon button is shown.
        summonButton.interactable = !freeSummonAnimator.gameObject.activeSelf;

        if (!waitingForInput)
        {
            return;
        }
        // A held mouse button or Escape dismisses the prize; waitingForInput is cleared first so
        // this runs once per reveal.
        if (Input.GetMouseButton(0) || Input.GetKeyDown(KeyCode.Escape))
        {
            waitingForInput = false;
            buyInfo.Deactivate();
            buyAnimator.SetTrigger("Reset");
            Invoke("ShowButtons", buttonAppearDelay);
        }
    }

    public void StartWaitingForInput()
    {
        waitingForInput = true;
    }

    public void HidePrize()
    {
        previousPrize.gameObject.SetActive(false);
    }

    public void ShowPrizeParticles()
    {
        previousPrize.EnableEmission();
    }

    public void HidePrizeParticles()
    {
        previousPrize.StopEmission();
    }

    public void PlayCharacterHitSound()
    {
        if (previousPrize)
        {
            SoundManager.PlaySound(previousPrize.hitSound);
        }
    }

    public void PlayCharacterSwingSound()
    {
        if (previousPrize)
        {
            SoundManager.PlaySound(previousPrize.swingSound);
        }
    }
}
