// Stand-in for the Unity engine's PlayerPrefs: ints, floats and strings kept in a file (PLAYERPREFS_FILE, else
// <local app data>/car-chase/playerprefs.txt), written on every change so progress survives a quit as on a phone.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly SortedDictionary<string, object> store = new SortedDictionary<string, object>(StringComparer.Ordinal);
		static bool loaded;

		static string FilePath
		{
			get {
				string p = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				if (!string.IsNullOrEmpty(p)) return p;
				return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "car-chase", "playerprefs.txt");
			}
		}

		public static int GetInt(string key, int defaultValue) { Load(false); return store.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static string GetString(string key, string defaultValue) { Load(false); return store.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetInt(string key, int value) { Load(false); store[key] = value; Save(); }
		public static void SetString(string key, string value) { Load(false); store[key] = value ?? ""; Save(); }
		public static void DeleteAll() { Load(false); store.Clear(); Save(); }

		// One line per key: type letter (i, f, s), key and value, tab-separated, with \\ \t \n \r escaped.
		public static void Save()
		{
			Load(false);
			var sb = new StringBuilder();
			foreach (KeyValuePair<string, object> kv in store) {
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string value = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(type).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(value)).Append('\n');
			}
			string path = FilePath;
			string dir = Path.GetDirectoryName(path);
			if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
			File.WriteAllText(path, sb.ToString());
		}

		/// <summary>Reads the file the environment names (again if force).</summary>
		internal static void Load(bool force = true)
		{
			// The file is read once, on the first call of any member, so later edits to the file
			// or to PLAYERPREFS_FILE show up only after Load(true); Unity's PlayerPrefs has no
			// such reload call.
			if (loaded && !force) return;
			loaded = true;
			store.Clear();
			string path = FilePath;
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path)) {
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				string key = Unescape(p[1]), value = Unescape(p[2]);
				if (p[0] == "i" && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) store[key] = i;
				else if (p[0] == "f" && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) store[key] = f;
				else if (p[0] == "s") store[key] = value;
			}
		}

		/// <summary>
		/// Entries has no counterpart in Unity's PlayerPrefs, which gives no way to list its keys;
		/// here the caller gets a new list in ordinal key order.
		/// </summary>
		internal static List<KeyValuePair<string, object>> Entries() { Load(false); return new List<KeyValuePair<string, object>>(store); }

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			var sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				char c = s[i];
				if (c != '\\' || i + 1 == s.Length) { sb.Append(c); continue; }
				c = s[++i];
				sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
			}
			return sb.ToString();
		}
	}
}
