using UnityEngine;
using UnityEngine.UI;

public class InfiniteLanguageButton : MonoBehaviour
{
    /// <summary>
    /// The flags that this button will use, in the order of swapping.
    /// </summary>
    public LanguageAndSprite[] flags;

    /// <summary>
    /// The image that is used to represent the flag.
    /// </summary>
    public Image flagImage;

    int flagIndex;

    /// <summary>
    /// If the current language has no flag, the index stays 0 and the first flag is shown.
    /// </summary>
    void Start()
    {
        for (int i = 0; i < flags.Length; i++)
        {
            if (flags[i].language == TranslationManager.Instance.language)
            {
                flagIndex = i;
                break;
            }
        }

        ApplyFlag();
    }

    public TranslatableElement[] translatableElements;

    /// <summary>
    /// Steps to the next flag, wrapping to the first after the last. The language is both stored
    /// and applied before listed elements refresh.
    /// </summary>
    public void ChangeLanguage()
    {
        flagIndex++;
        if (flagIndex >= flags.Length)
            flagIndex = 0;

        DataManager.SetLanguage(flags[flagIndex].language);
        TranslationManager.Instance.ChangeLanguage(flags[flagIndex].language);
        ApplyFlag();

        for(int i = 0; i < translatableElements.Length; i++)
        {
            translatableElements[i].UpdateContent();
        }
    }

    void ApplyFlag()
    {
        flagImage.sprite = flags[flagIndex].sprite;
    }
}
