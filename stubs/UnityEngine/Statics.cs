// Stand-in for the Unity engine: Input, Time, Screen, Application, PlayerPrefs, Resources, Debug and Social.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Input
	{
		internal static Vector3 tilt;
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

		public static Vector3 acceleration { get { return tilt; } }
		// True during the one frame after the host pressed the key.
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; } = 1f / 30f;
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 480;
		public static int height { get; private set; } = 800;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static int sleepTimeout { get; set; }

		/// <summary>
		/// The fullscreen flag is ignored here, and width and height change at once; Unity switches
		/// at the end of the frame.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen) {
			Screen.width = width;
			Screen.height = height;
		}
	}

	public static class Application
	{
		/// <summary>
		/// Always Android here, where Unity reports the platform it is running on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate { get; set; } = -1;
		public static int loadedLevel { get; internal set; }

		// The level loads at the end of this frame.
		public static void LoadLevel(int index) { Host.pendingLevel = index; }
		public static void LoadLevel(string name) { Host.pendingLevel = Host.levelIndex(name); }

		/// <summary>
		/// Nothing is opened here; the link is only recorded and printed, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) {
			Host.openedUrls.Add(url);
			Console.WriteLine("OpenURL: " + url);
		}
	}

	// Kept in a file so progress survives a restart; PLAYERPREFS_FILE names it (default PlayerPrefs.prefs in the working folder).
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string path { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.prefs"; } }

		static Dictionary<string, string> all {
			get {
				if (values == null) {
					values = new Dictionary<string, string>();
					if (File.Exists(path)) {
						foreach (string line in File.ReadAllLines(path, Encoding.UTF8)) {
							int tab = line.IndexOf('\t');
							if (tab > 0) values[unescape(line.Substring(0, tab))] = unescape(line.Substring(tab + 1));
						}
					}
				}
				return values;
			}
		}

		static string escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n"); }
		static string unescape(string s) {
			StringBuilder b = new StringBuilder();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					char c = s[++i];
					b.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c);
				} else b.Append(s[i]);
			}
			return b.ToString();
		}

		public static void Save() {
			StringBuilder b = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in all) b.Append(escape(kv.Key)).Append('\t').Append(escape(kv.Value)).Append('\n');
			File.WriteAllText(path, b.ToString(), Encoding.UTF8);
		}

		// Each value is kept with its type's letter: i, f or s.
		static void set(string key, char type, string value) {
			// Every set writes the whole file at once; Unity keeps changes in memory until Save or
			// quit.
			all[key] = type + value;
			Save();
		}
		static string get(string key, char type) {
			string v;
			return all.TryGetValue(key, out v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null;
		}

		public static bool HasKey(string key) { return all.ContainsKey(key); }
		public static void SetInt(string key, int value) { set(key, 'i', value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { set(key, 'f', value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { set(key, 's', value); }
		public static int GetInt(string key, int defaultValue = 0) { string v = get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key, float defaultValue = 0f) { string v = get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return get(key, 's') ?? defaultValue; }
		public static void DeleteKey(string key) { all.Remove(key); Save(); }

		public static void DeleteAll() {
			values = new Dictionary<string, string>();
			Save();
		}

		// Host side: forget what is in memory; the next use reads the file (PLAYERPREFS_FILE) again.
		public static void reload() { values = null; }
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> registered = new Dictionary<string, Object>();

		/// <summary>
		/// Only objects the host put in registered are found; Unity loads any asset under a
		/// Resources folder. Both return null for an unknown path.
		/// </summary>
		public static Object Load(string path) { Object o; return registered.TryGetValue(path, out o) ? o : null; }
		public static Object Load(string path, Type type) { Object o = Load(path); return o != null && type.IsInstanceOfType(o) ? o : null; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Social
	{
		// No sign-in service here: nobody is signed in.
		public static ILocalUser localUser { get; } = new LocalUser();

		/// <summary>
		/// Both only print a line here; Unity opens the platform's UI.
		/// </summary>
		public static void ShowAchievementsUI() { Console.WriteLine("Social: would open the achievements UI"); }
		public static void ShowLeaderboardUI() { Console.WriteLine("Social: would open the leaderboard UI"); }

		class LocalUser : ILocalUser
		{
			public bool authenticated { get { return false; } }
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
	}
}
