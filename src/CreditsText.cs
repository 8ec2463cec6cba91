/*
 * Fills a pooled credits line with a title and a name. Only the title is translated, and it takes
 * the translation font and scaled size when font settings exist.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreditsText : Poolable {

	// Setup this object to display the information
	// with the function.
	public void Setup(string title, string name) {
		titleText.text = title;
		nameText.text = name;

        titleText.text = TranslationManager.GetTranslation(titleText.text);
        if (TranslationManager.Instance.FontSettings != null)
        {
            titleText.font = TranslationManager.Instance.FontSettings.font;
            titleText.fontSize = TranslationManager.GetFontSize(titleText.fontSize);
        }
    }

	public Text titleText;
	public Text nameText;
}
