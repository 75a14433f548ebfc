// Stand-in for the Unity engine (not the engine): PlayerPrefs kept in a plain text file in the working folder,
// one "key value" a line, so that what one start saves is there at the next.
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string FILE = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs
		{
			get
			{
				if (prefs == null) {
					prefs = File.Exists(FILE) ? File.ReadAllLines(FILE).Select(l => l.Split(' ')).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
				}
				return prefs;
			}
		}

		internal static void Reload() { prefs = null; }

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static int GetInt(string key, int defaultValue = 0) { return HasKey(key) ? int.Parse(Prefs[key], CultureInfo.InvariantCulture) : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0) { return HasKey(key) ? float.Parse(Prefs[key], CultureInfo.InvariantCulture) : defaultValue; }
		public static void SetInt(string key, int value) { Prefs[key] = value.ToString(CultureInfo.InvariantCulture); }
		public static void SetFloat(string key, float value) { Prefs[key] = value.ToString("R", CultureInfo.InvariantCulture); }
		public static void Save() { File.WriteAllLines(FILE, Prefs.Select(p => p.Key + " " + p.Value)); }
	}
}
