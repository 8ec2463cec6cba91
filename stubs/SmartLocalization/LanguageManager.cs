// Stand-in for the SmartLocalization runtime's LanguageManager: texts from plain key=value language files, one per language.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SmartLocalization {
	public class LanguageManager : MonoBehaviour {
		// Where the files Language.<code>.txt are read; each line is key=value, "\n" in a value is a line break.
		public static string LanguageFolder = Path.Combine(AppContext.BaseDirectory, "Localization");
		static LanguageManager instance;
		Dictionary<string, string> texts = new Dictionary<string, string>();

		public event Action<LanguageManager> OnChangeLanguage;

		public static bool HasInstance { get { return instance != null; } }

		// Made on first use, on an object of its own.
		public static LanguageManager Instance {
			get {
				if (!instance) instance = new GameObject("LanguageManager").AddComponent<LanguageManager>();
				return instance;
			}
		}

		// Starts in English when there is an English file, otherwise in the first language found.
		void Awake() {
			if (instance && instance != this) {
				Destroy(this);
				return;
			}
			instance = this;
			List<SmartCultureInfo> languages = GetSupportedLanguages();
			if (languages.Exists(l => l.languageCode == "en")) Load("en");
			else if (languages.Count > 0) Load(languages[0].languageCode);
		}

		void OnDestroy() {
			if (instance == this) instance = null;
		}

		public List<SmartCultureInfo> GetSupportedLanguages() {
			List<SmartCultureInfo> languages = new List<SmartCultureInfo>();
			if (!Directory.Exists(LanguageFolder)) return languages;
			foreach (string file in Directory.GetFiles(LanguageFolder, "Language.*.txt")) {
				string name = Path.GetFileName(file);
				languages.Add(new SmartCultureInfo(name.Substring(9, name.Length - 13)));
			}
			languages.Sort((a, b) => string.CompareOrdinal(a.languageCode, b.languageCode));
			return languages;
		}

		// An unsupported language is refused and the current one kept.
		public void ChangeLanguage(string languageCode) {
			if (!Load(languageCode)) {
				Debug.LogError("LanguageManager: language not supported: " + languageCode);
				return;
			}
			if (OnChangeLanguage != null) OnChangeLanguage(this);
		}

		// Null when the key is not in the current language.
		public string GetTextValue(string key) {
			string value;
			return key != null && texts.TryGetValue(key, out value) ? value : null;
		}

		bool Load(string languageCode) {
			string path = Path.Combine(LanguageFolder, "Language." + languageCode + ".txt");
			if (string.IsNullOrEmpty(languageCode) || !File.Exists(path)) return false;
			Dictionary<string, string> loaded = new Dictionary<string, string>();
			foreach (string line in File.ReadAllLines(path)) {
				int split = line.IndexOf('=');
				if (split > 0) loaded[line.Substring(0, split)] = line.Substring(split + 1).Replace("\\n", "\n");
			}
			texts = loaded;
			return true;
		}
	}
}
