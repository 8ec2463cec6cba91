/*
 * Base for UI that translates its Text elements. Subclasses put their text setup in UpdateContent,
 * which runs once at Awake, and call TranslateUIText to set text, font and a language-scaled font
 * size.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public abstract class TranslatableElement : MonoBehaviour
{
    #region Private

    Dictionary<Text, int> textFontSizes;

    #endregion

    #region Public

    public abstract void UpdateContent();

    #endregion

    #region Private

    protected virtual void Awake()
    {
        UpdateContent();
    }

    /// <summary>
    /// Caches the first font size seen for each Text, so later calls scale from the design size
    /// rather than an already scaled one.
    /// </summary>
    protected virtual void TranslateUIText(Text text, string content)
    {
        if (textFontSizes == null)
        {
            textFontSizes = new Dictionary<Text, int>();
        }
        if (!textFontSizes.ContainsKey(text))
        {
            textFontSizes[text] = text.fontSize;
        }
        text.text = TranslationManager.GetTranslation(content);
        text.font = TranslationManager.Font;
        text.fontSize = TranslationManager.GetFontSize(textFontSizes[text]);
    }

    #endregion
}
