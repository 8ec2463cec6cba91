/*
 * Cycles the UI language through the languages that both have a flag entry and are supported by
 * LanguageManager, and re-translates a fixed set of Text elements each time. Awake creates a
 * TranslationManager if none exists, builds the language list in flag order, records each text's
 * translation key and finds the current language's index. ChangeLanguage advances that index with
 * wrap-around, switches TranslationManager, refreshes the texts and the flag, and saves the choice
 * through DataManager. Font and size come from the inspector values, overridden by the current
 * FontSettings when one is set.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class LanguageButton : MonoBehaviour
{
	public Transform translationManagerPrefab;
	public List<Text> levelNameTexts;
	public Font defaultFont;
	public Text loadingScreenText;
	public Text toBeContinuedText;
	public int levelFontSize;
	public int loadingFontSize;
	public int toBeContinuedSize;
	/// <summary>
	/// Codes from flags that LanguageManager also supports, kept in flags order; ChangeLanguage
	/// indexes into this list.
	/// </summary>
	private List<string> languages;
	
	public LanguageAndSprite[] flags;
	public Image flagImage;
	
	private Dictionary<Text, string> textKeys;
	private int languageIndex;
	
	public string loadingKey = "Loading";
	public string toBeContinuedKey = "To be continued...";
	
	private void Awake()
	{
		if(!TranslationManager.HasInstance)
		{
			Instantiate(translationManagerPrefab);
		}

		languages = new List<string>();
		List<SmartCultureInfo> validSmartLanguageInfos = LanguageManager.Instance.GetSupportedLanguages();

		for(int i = 0; i < flags.Length; i++)
		{
			for (int j = 0; j < validSmartLanguageInfos.Count; j++)
			{
				if (validSmartLanguageInfos[j].languageCode == flags[i].language)
				{
					languages.Add(validSmartLanguageInfos[j].languageCode);
					break;
				}
			}
		}

		textKeys = new Dictionary<Text, string>();
		for(int i = 0; i < levelNameTexts.Count; i++)
		{
			// A level name's text as set in the scene serves as its key, so it must be read here
			// before ApplyLanguage overwrites it.
			textKeys[levelNameTexts[i]] = levelNameTexts[i].text;
		}
		textKeys[loadingScreenText] = loadingKey;
		textKeys[toBeContinuedText] = toBeContinuedKey;

		// If the current language is not in the list, languageIndex stays at 0.
		for(int i = 0; i < languages.Count; i++)
		{
			if(languages[i] == TranslationManager.Instance.language)
			{
				languageIndex = i;
				break;
			}
		}
		
		ApplyFlag();
		ApplyLanguage();
	}
	
	public void ChangeLanguage()
	{
		languageIndex++;
		if(languageIndex >= languages.Count)
		{
			languageIndex = 0;
		}
		TranslationManager.Instance.ChangeLanguage(languages[languageIndex]);
		
		ApplyLanguage();
		ApplyFlag();
		
		DataManager.SetLanguage(TranslationManager.Instance.language);
	}
	
	private void ApplyLanguage()
	{
		for(int i = 0; i < levelNameTexts.Count; i++)
		{
			ApplyLanguageOnText(levelNameTexts[i]);
		}
		ApplyLanguageOnText(loadingScreenText);
		ApplyLanguageOnText(toBeContinuedText);
	}
	
	private void ApplyLanguageOnText(Text text)
	{
		text.text = TranslationManager.GetTranslation(textKeys[text]);
		// The loading text gets loadingFontSize, the to-be-continued text gets toBeContinuedSize,
		// and every other text gets levelFontSize; with FontSettings the size is then passed
		// through GetFontSize.
		text.fontSize = text == loadingScreenText ? loadingFontSize : levelFontSize;
		if(text == toBeContinuedText)
		{
			text.fontSize = toBeContinuedSize;
		}

		if(TranslationManager.Instance.FontSettings == null)
		{
			text.font = defaultFont;
			return;
		}
		text.font = TranslationManager.Instance.FontSettings.font;
		text.fontSize = TranslationManager.GetFontSize(text.fontSize);
	}
	
	private void ApplyFlag()
	{
		for(int i = 0; i < flags.Length; i++)
		{
			if(flags[i].language == TranslationManager.Instance.language)
			{
				flagImage.sprite = flags[i].sprite;
			}
		}
	}
}

[System.Serializable]
public class LanguageAndSprite
{
	public string language;
	public Sprite sprite;
}
