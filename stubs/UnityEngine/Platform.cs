// Stand-in for the Unity engine (not Unity itself): the player's services: application and scene
// loading, time, input, PlayerPrefs kept in a file, resources, the log, and the movie player.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int targetFrameRate;
		public static string loadedLevelName { get; internal set; } = "";
		public static int loadedLevel { get; internal set; }

		public static AsyncOperation LoadLevelAsync(string name) => Engine.LoadScene(Engine.sceneNames.IndexOf(name), name);
		public static AsyncOperation LoadLevelAsync(int index) => Engine.LoadScene(index, index.ToString());
		/// <summary>Reported to the host, never opened.</summary>
		public static void OpenURL(string url) => Engine.Report("url: " + url);
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public static class Handheld
	{
		/// <summary>Reported to the host, never played.</summary>
		public static void PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode mode) => Engine.Report("movie: " + path);
	}

	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
	}

	public enum KeyCode { Escape = 27 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId { get; set; }
		public TouchPhase phase { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
	}

	/// <summary>The host sets the state of each frame through Engine.SetMouse, SetTouches and PressKey.</summary>
	public static class Input
	{
		internal static Vector3 lastMouse;
		internal static bool held, down, up;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get; internal set; } = new Touch[0];
		/// <summary>
		/// Only button 0 is tracked in this stub, so any other button reads false, unlike Unity,
		/// which reports the right and middle buttons too.
		/// </summary>
		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
		/// <summary>"Mouse X" and "Mouse Y": the mouse's movement this frame, a tenth per pixel.</summary>
		public static float GetAxis(string axisName) =>
			axisName == "Mouse X" ? (mousePosition.x - lastMouse.x) * 0.1f : axisName == "Mouse Y" ? (mousePosition.y - lastMouse.y) * 0.1f : 0;
	}

	/// <summary>Kept in the file Engine.prefsPath, so a later start reads what an earlier one stored.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values
		{
			get
			{
				if (values != null) return values;
				values = new Dictionary<string, string>();
				if (Engine.prefsPath != null && File.Exists(Engine.prefsPath))
					foreach (string line in File.ReadAllLines(Engine.prefsPath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
					}
				return values;
			}
		}
		internal static void Reset() => values = null;

		static void Set(string key, string value)
		{
			Values[key] = value;
			// Each change rewrites the whole prefs file at once in this stub, whereas Unity keeps
			// changes in memory until PlayerPrefs.Save or a normal quit.
			Save();
		}
		static void Save()
		{
			if (Engine.prefsPath == null) return;
			var lines = new List<string>();
			foreach (var kv in Values) lines.Add(kv.Key + "\t" + kv.Value);
			File.WriteAllLines(Engine.prefsPath, lines);
		}

		public static int GetInt(string key) => GetInt(key, 0);
		public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue) =>
			Values.TryGetValue(key, out string v) && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out float f) ? f : defaultValue;
		public static string GetString(string key, string defaultValue) => Values.TryGetValue(key, out string v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Set(key, value.ToString(CultureInfo.InvariantCulture));
		public static void SetFloat(string key, float value) => Set(key, value.ToString("R", CultureInfo.InvariantCulture));
		public static void SetString(string key, string value) => Set(key, value);
		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}
	}

	/// <summary>The assets that the host registered by name.</summary>
	public static class Resources
	{
		internal static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static Object Load(string path) => assets.TryGetValue(path, out Object o) ? o : null;
	}

	/// <summary>The player's log: a file, Engine.logPath.</summary>
	public static class Debug
	{
		internal static StreamWriter writer;
		public static void Log(object message) => Write(message);
		public static void LogError(object message) => Write("Error: " + message);
		static void Write(object message)
		{
			if (Engine.logPath == null) return;
			writer ??= new StreamWriter(Engine.logPath, true) { AutoFlush = true };
			writer.WriteLine(message);
		}
	}
}
