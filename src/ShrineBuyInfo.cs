/*
 * Shows a summoned prize's translated name with a caption. First-time prizes read Summoned, and
 * repeats read Level followed by the number.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShrineBuyInfo : TranslatableElement
{
    public Text prizeNameText;
    public Text infoText;
    public Animator animator;

    string currentPrize;
    int level;

    public void Activate(string prizeName, int newLevel)
    {
        level = newLevel;
        currentPrize = prizeName;
        UpdateContent();
        animator.SetBool("Visible", true);
    }

    public void Deactivate()
    {
        animator.SetBool("Visible", false);
    }

    public override void UpdateContent()
    {
        TranslateUIText(prizeNameText, currentPrize);
        // A level of 3 gives the translated Level word followed by " 3". The number is appended
        // after translation so it is never looked up.
        bool leveled = level > 1;
        string summonedText = leveled ? "Level" : "Summoned";
        TranslateUIText(infoText, summonedText);
        if(leveled)
        {
            infoText.text += " " + level;
        }
    }
}
