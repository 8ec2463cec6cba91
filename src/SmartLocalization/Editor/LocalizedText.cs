/*
 * Keeps a UI Text showing the translation of localizedKey: Start caches the Text, subscribes to
 * the language-change event and applies the current language, and OnDestroy unsubscribes only when
 * a manager instance exists.
 */
using UnityEngine;
using SmartLocalization;
using UnityEngine.UI;

namespace SmartLocalization.Editor
{
    [RequireComponent(typeof(Text))]
    public class LocalizedText : MonoBehaviour
    {
		private Text textObject;
        public string localizedKey = "INSERT_KEY_HERE";

        private void Start()
        {
            textObject = GetComponent<Text>();

            LanguageManager languageManager = LanguageManager.Instance;
            languageManager.OnChangeLanguage += OnChangeLanguage;
            // Called directly so the text is set right away, before any language change happens.
            OnChangeLanguage(languageManager);
        }

        private void OnDestroy()
        {
            if (LanguageManager.HasInstance)
                LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
        }
			
		private void OnChangeLanguage(LanguageManager languageManager)
		{
			textObject.text = LanguageManager.Instance.GetTextValue(localizedKey);
		}
		
    }
}
