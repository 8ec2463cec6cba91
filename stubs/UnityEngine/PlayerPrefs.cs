// Stand-in for Unity's UnityEngine.PlayerPrefs: values kept in a file. Its place is a setting: the
// PLAYERPREFS_FILE environment variable, or PlayerPrefs.FilePath set by a host or test; by default a
// file in the user's local application data folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine {
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string filePath;
		static bool loaded;

		public static string FilePath {
			get {
				return filePath ?? Environment.GetEnvironmentVariable("PLAYERPREFS_FILE")
					?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "UnityStandIn", "PlayerPrefs.txt");
			}
			set { filePath = value; Reload(); }
		}

		/// <summary>Forgets the values in memory and reads the file again.</summary>
		public static void Reload() {
			values.Clear();
			loaded = true;
			if (!File.Exists(FilePath)) return;
			foreach (string line in File.ReadAllLines(FilePath)) {
				string[] parts = line.Split('\t');
				// Lines without exactly three tab-separated fields are skipped, and an int or
				// float field whose text does not parse throws out of Reload.
				if (parts.Length != 3) continue;
				string key = Unescape(parts[0]), text = Unescape(parts[2]);
				values[key] = parts[1] == "int" ? int.Parse(text, CultureInfo.InvariantCulture)
					: parts[1] == "float" ? float.Parse(text, CultureInfo.InvariantCulture) : (object)text;
			}
		}

		static Dictionary<string, object> Values { get { if (!loaded) Reload(); return values; } }

		public static void Save() {
			string dir = Path.GetDirectoryName(FilePath);
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			var text = new StringBuilder();
			foreach (var pair in Values.OrderBy(p => p.Key, StringComparer.Ordinal)) {
				string type = pair.Value is int ? "int" : pair.Value is float ? "float" : "string";
				string value = Convert.ToString(pair.Value, CultureInfo.InvariantCulture);
				text.Append(Escape(pair.Key)).Append('\t').Append(type).Append('\t').Append(Escape(value)).Append('\n');
			}
			File.WriteAllText(FilePath, text.ToString());
		}

		/// <summary>
		/// Backslashes are doubled first, so the tab and newline escapes added after them are not
		/// doubled again; this keeps each entry on one line with three fields for Reload to split.
		/// </summary>
		static string Escape(string s) => s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n");
		static string Unescape(string s) {
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
				} else sb.Append(s[i]);
			}
			return sb.ToString();
		}

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static void DeleteKey(string key) { Values.Remove(key); }
		public static void DeleteAll() { Values.Clear(); }

		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void SetFloat(string key, float value) { Values[key] = value; }
		public static void SetString(string key, string value) { Values[key] = value; }

		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key) => GetFloat(key, 0);
		public static float GetFloat(string key, float defaultValue) => Values.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key) => GetString(key, "");
		public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
	}
}
