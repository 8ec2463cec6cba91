/*
 * Translates a UI Text using its original text as the key, captured on the first update and reused
 * so later updates never translate already translated text; optionally uppercases the result.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TranslatableUIText : TranslatableElement
{
    public bool capitalize;

    protected Text text;
    string contentKey;

    public override void UpdateContent()
    {
        if(contentKey == null)
        {
            text = GetComponent<Text>();
            contentKey = text.text;
        }
        TranslateUIText(text, contentKey);
        if(capitalize) text.text = text.text.ToUpper();
    }
}
