/*
 * Persistent singleton that chooses the game's language. It takes the language saved in
 * DataManager if there is one, otherwise a mapping of the system language, otherwise the inspector
 * default. It can apply the choice at start through SmartLocalization's LanguageManager.
 * ChangeLanguage also selects that language's FontAndLanguage entry, and with no match the default
 * font and scale are used. Font and font-size lookups read whichever entry is selected.
 */
using UnityEngine;
using SmartLocalization;

public class TranslationManager : MonoBehaviour {
	public string language = "en-US";
	public float defaultFontScale = 1f;
	public FontAndLanguage[] fonts;
	public bool changeLanguageAtStart;

	public Font defaultFont;

	private static TranslationManager instance;
	private FontAndLanguage fontSettings;

	public static bool HasInstance {
		get {return (instance != null);}
	}

	public FontAndLanguage FontSettings {
		get {return fontSettings;}
	}

	public static TranslationManager Instance {
		get {
			if(!instance) {
				GameObject go = new GameObject();
				go.name = "Translation Manager";
				// AddComponent runs Awake at once, and Awake assigns instance, so the new
				// component is returned.
				go.AddComponent<TranslationManager>();
			}
			return instance;
		}
	}

	public static Font Font {
		get {
			// With no per-language entry selected, the default font is returned.
			if(Instance.FontSettings != null)
				return Instance.FontSettings.font;
			else
				return Instance.defaultFont;
		}
	}

	public static bool IsDefaultFontInUse {
		get { return (Font == Instance.defaultFont); }
	}

	void Awake () {
		if(instance) {
			Destroy(gameObject);
			return;
		}

		instance = this;

		DontDestroyOnLoad(gameObject);
		// LanguageManager's object is also kept across scene loads.
		DontDestroyOnLoad (LanguageManager.Instance.gameObject);

		// Detect language
		string savedLanguage = DataManager.GetLanguage();

		if(savedLanguage == null)
			AutoDetectLanguage();
		else
			language = savedLanguage;

		if(changeLanguageAtStart) {
			ChangeLanguage(language);
		}
	}

	/// <summary>
	/// A system language not listed here leaves the field as it was, which is "en-US" unless set in
	/// the inspector.
	/// </summary>
	private void AutoDetectLanguage() {
		if(Application.systemLanguage == SystemLanguage.Finnish)
			language = "fi-FI";
		else if(Application.systemLanguage == SystemLanguage.Dutch)
			language = "nl";
		else if(Application.systemLanguage == SystemLanguage.French)
			language = "fr";
		else if(Application.systemLanguage == SystemLanguage.German)
			language = "de";
		else if(Application.systemLanguage == SystemLanguage.Italian)
			language = "it";
		else if(Application.systemLanguage == SystemLanguage.Japanese)
			language = "ja";
		else if(Application.systemLanguage == SystemLanguage.Russian)
			language = "ru";
		else if(Application.systemLanguage == SystemLanguage.Spanish)
			language = "es";
		else if(Application.systemLanguage == SystemLanguage.Korean)
			language = "ko";
		else if(Application.systemLanguage == SystemLanguage.ChineseSimplified)
			language = "zh-CN";
	}

	public void ChangeLanguage(string newLanguage) {
		language = newLanguage;
		LanguageManager.Instance.ChangeLanguage(language);

		// The first entry whose language string matches exactly wins, so entries must use the same
		// codes that are passed in.
		for(int i = 0; i < fonts.Length; i++) {
			if(fonts[i].language == newLanguage) {
				Instance.fontSettings = fonts[i];
				return;
			}
		}

		Instance.fontSettings = null;
	}

	public static string GetTranslation(string key) {
		return LanguageManager.Instance.GetTextValue(key);
	}

	public static int GetFontSize(int originalSize) {
		// The size is rounded after scaling: 20 with a scale of 1.15 gives 23.
		float scale = (Instance.fontSettings == null) ? Instance.defaultFontScale : Instance.fontSettings.fontScale;
		return (int)Mathf.Round(originalSize * scale);
	}
}

/// <summary>
/// Inspector entry that pairs a language code with its font and size scale.
/// </summary>
[System.Serializable]
public class FontAndLanguage {
	public string language;
	public Font font;
	public float fontScale = 1f;
}
