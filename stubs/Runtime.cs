// Stand-in for the Unity engine (UnityEngine): Time, PlayerPrefs, Application, Screen, SleepTimeout and GUI. Nothing is drawn; see README.
using System.Collections.Generic;

namespace UnityEngine {
	public static class Time {
		public static float time => (float)World.time;
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
		public static int frameCount { get; internal set; }
	}

	/// <summary>
	/// Values stay in memory and vanish with the process, unlike Unity, which saves them to disk.
	/// </summary>
	public static class PlayerPrefs {
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();
		internal static Dictionary<string, string> strings = new Dictionary<string, string>();
		public static void SetInt(string key, int value) => ints[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetString(string key, string value) => strings[key] = value;
		public static string GetString(string key, string defaultValue = "") => strings.TryGetValue(key, out var v) ? v : defaultValue;
		public static void DeleteAll() { ints.Clear(); strings.Clear(); }
	}

	public static class Application {
		public static void LoadLevel(string name) => World.pendingLevel = name;
		public static void Quit() => World.quitPending = true;
		public static bool isLoadingLevel => World.pendingLevel != null;
	}

	public static class Screen {
		/// <summary>
		/// These start at 1024 by 768 rather than the real display size.
		/// </summary>
		public static int width { get; internal set; } = 1024;
		public static int height { get; internal set; } = 768;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

	public static class GUI {
		public static int depth { get; set; }
		public static void DrawTexture(Rect position, Texture image) { }
	}
}
