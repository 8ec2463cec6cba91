/*
 * Translates a text, then breaks it at the first space, so "Remove Ads" becomes "Remove" and "Ads"
 * on two lines; later spaces stay. The font size is reset when the default font is in use.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using UnityEngine.UI;
using VoxelBusters.Utility;

public class RemoveAdsLocalization : TranslatableElement
{
    Text text;

    public int defaultFontSize = 110;

    protected override void Awake()
    {
        text = GetComponent<Text>();
        base.Awake();
    }

    public override void UpdateContent()
    {
        TranslateUIText(text, text.text);

        string beginning = null, ending = null;
        for (int i = 0; i < text.text.Length; i++)
        {
            if (text.text[i].Equals(' '))
            {
                beginning = text.text.Substring(0, i);
                ending = text.text.Substring(i + 1);
                break;
            }
        }

        if (beginning != null)
        {
            text.text = beginning + "\n" + ending;
        }

        if (TranslationManager.IsDefaultFontInUse)
        {
            text.fontSize = defaultFontSize;
        }
    }
}
