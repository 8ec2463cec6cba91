/*
 * Translates a text, then breaks it onto two lines at a separator chosen per language: a space by
 * default, 'o' for zh-CN, 'の' for ja, 'ы' for ru and '은' for ko. Text without the separator is
 * left on one line, and the font size is reset when the default font is in use.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using UnityEngine.UI;
using VoxelBusters.Utility;

public class MoreGarrizaLocalization : TranslatableElement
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
        // TranslateUIText is given the current text; everything below works on whatever text holds
        // after that call.
        TranslateUIText(text, text.text);

        string beginning = null, ending = null;
        char separator = ' ';
        bool isProblematic = false;

        if(TranslationManager.Instance.language == "zh-CN")
        {
            separator = 'o';
        }
        else if (TranslationManager.Instance.language == "ja")
        {
            separator = 'の';
            isProblematic = true;
        }
        else if(TranslationManager.Instance.language == "ru")
        {
            separator = 'ы';
        }
        else if(TranslationManager.Instance.language == "ko")
        {
            separator = '은';
        }

        for (int i = 0; i < text.text.Length; i++)
        {
            if (text.text[i].Equals(separator))
            {
                // For Japanese the first 'の' is skipped and the split happens at the second one.
                if (isProblematic)
                {
                    isProblematic = false;
                    continue;
                }

                // With a space the space itself is dropped ("A B C" becomes "A" and "B C"); other
                // separators stay at the end of the first line.
                int beginningEnd = separator.Equals(' ') ? i : i + 1;
                beginning = text.text.Substring(0, beginningEnd);
                int endingStart = i + 1;
                // For ru and ko the second line starts two characters after the separator, so the
                // character right after it is dropped too.
                if (separator.Equals('ы') || separator.Equals('은'))
                    endingStart = i + 2;
                ending = text.text.Substring(endingStart);
                break;
            }
        }

        if (beginning != null)
        {
            text.text = beginning + "\n" + ending;
        }

        if(TranslationManager.IsDefaultFontInUse)
        {
            text.fontSize = defaultFontSize;
        }
    }
}
