// Stand-in for Unity's engine services (UnityEngine): Time, Application, PlayerPrefs (a file in
// persistentDataPath), Debug, Resources, TextAsset, Screen, Input (a device the host sets through
// StandIn), Touch, Gyroscope, their enums, the coroutine yield instructions and ExecuteInEditMode.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now, fixedNow, real;   // scaled, fixed-step and unscaled seconds
		internal static bool inFixed;                 // inside a FixedUpdate step
		static float dt, scale = 1f;

		public static float time { get { return (float)(inFixed ? fixedNow : now); } }
		public static float deltaTime { get { return inFixed ? PlayerLoop.FixedStep : dt; } }
		public static float fixedTime { get { return (float)fixedNow; } }
		public static float timeScale { get { return scale; } set { scale = Math.Max(0f, value); } }

		// One frame: 0.02 s of unscaled time, 0.02 * timeScale of game time.
		internal static void Advance()
		{
			// Each frame adds a fixed 0.02 s no matter how much real time has passed, whereas
			// Unity measures the real length of each frame.
			real += PlayerLoop.FixedStep;
			dt = PlayerLoop.FixedStep * scale;
			now += dt;
		}

		internal static void Reset() { now = fixedNow = real = 0; dt = 0f; scale = 1f; inFixed = false; }
	}

	public static class Application
	{
		internal static string dataFolder;

		public static string persistentDataPath { get { return dataFolder; } }
		public static int targetFrameRate { get; set; } = -1;

		public static SystemLanguage systemLanguage
		{
			get { return Setting(StandIn.Language, "GAME_LANGUAGE", SystemLanguage.English); }
		}

		public static RuntimePlatform platform
		{
			get { return Setting(null, "GAME_PLATFORM", RuntimePlatform.WindowsPlayer); }
		}

		static T Setting<T>(string value, string env, T otherwise) where T : struct
		{
			T r;
			string s = value ?? Environment.GetEnvironmentVariable(env);
			return s != null && Enum.TryParse(s, true, out r) ? r : otherwise;
		}

		/// <summary>
		/// Only logs the URL; Unity opens it in the browser or the app that handles it.
		/// CaptureScreenshot below likewise only logs, where Unity writes an image file.
		/// </summary>
		public static void OpenURL(string url) { Debug.Write("Application.OpenURL: " + url); }
		public static void CaptureScreenshot(string filename) { Debug.Write("Application.CaptureScreenshot: " + filename); }
		/// <summary>
		/// Only sets a flag that the host loop checks; Unity's player closes itself.
		/// </summary>
		public static void Quit() { StandIn.QuitRequested = true; }
	}

	// Kept in PlayerPrefs.txt in persistentDataPath, written on each Set.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		static string FilePath { get { return Application.dataFolder == null ? null : Path.Combine(Application.dataFolder, "PlayerPrefs.txt"); } }

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
		public static int GetInt(string key) { object v; return prefs.TryGetValue(key, out v) && v is int i ? i : 0; }
		public static float GetFloat(string key) { object v; return prefs.TryGetValue(key, out v) && v is float f ? f : 0f; }
		public static void SetInt(string key, int value) { prefs[key] = value; Save(); }
		public static void SetFloat(string key, float value) { prefs[key] = value; Save(); }

		internal static void Load()
		{
			prefs.Clear();
			string path = FilePath;
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] p = line.Split('\t');
				if (p.Length != 3) continue;
				if (p[0] == "int") prefs[p[1]] = int.Parse(p[2], CultureInfo.InvariantCulture);
				else if (p[0] == "float") prefs[p[1]] = float.Parse(p[2], CultureInfo.InvariantCulture);
			}
		}

		static void Save()
		{
			string path = FilePath;
			if (path == null) return;
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in prefs)
				lines.Add((kv.Value is int ? "int" : "float") + "\t" + kv.Key + "\t" + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
			Directory.CreateDirectory(Application.dataFolder);
			File.WriteAllLines(path, lines);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Write(message == null ? "Null" : Convert.ToString(message, CultureInfo.InvariantCulture));
		}

		// A line on the console, kept in StandIn.Log.
		internal static void Write(string line)
		{
			Console.WriteLine(line);
			StandIn.Log.Add(line);
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> items = new Dictionary<string, Object>();

		/// <summary>
		/// Returns only objects that the host has put into items, or null; Unity loads the asset
		/// from the project's Resources folders.
		/// </summary>
		public static Object Load(string path) { Object o; return items.TryGetValue(path, out o) ? o : null; }
	}

	public class TextAsset : Object
	{
		readonly string content;

		internal TextAsset(string text) { content = text; }

		public string text { get { return content; } }
	}

	public static class Screen
	{
		internal static int w = 1280, h = 720, setW = 1280, setH = 720;

		public static int width { get { return w; } }
		public static int height { get { return h; } }
		public static int sleepTimeout { get; set; }
		/// <summary>
		/// The fullscreen and refresh-rate arguments are ignored, and the new size takes effect at
		/// once.
		/// </summary>
		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate) { w = width; h = height; }
	}

	// The input device: the host (or a test) sets it through StandIn.
	public static class Input
	{
		internal static Dictionary<string, float> axes = new Dictionary<string, float>();
		internal static Dictionary<string, bool> buttons = new Dictionary<string, bool>();
		internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static bool mouseHeld, mouseWasHeld, mouseDown;
		internal static Vector2[] touches = new Vector2[0];
		static Gyroscope gyroscope = new Gyroscope();

		public static Vector3 mousePosition { get; internal set; }
		public static Vector3 acceleration { get; internal set; }
		public static Gyroscope gyro { get { return gyroscope; } }
		public static int touchCount { get { return touches.Length; } }

		public static float GetAxis(string axisName) { float v; return axes.TryGetValue(axisName, out v) ? v : 0f; }
		public static bool GetButton(string buttonName) { bool v; return buttons.TryGetValue(buttonName, out v) && v; }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
		/// <summary>
		/// Only the left button (0) can ever report a press; Unity reports the other mouse buttons
		/// too.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static Touch GetTouch(int index) { Touch t = new Touch(); t.position = touches[index]; return t; }

		// At a frame's start: keys pressed since the last frame are down now, last frame's down keys are up.
		internal static void NextFrame()
		{
			up = down;
			down = pressed;
			pressed = new HashSet<KeyCode>();
			mouseDown = mouseHeld && !mouseWasHeld;
			mouseWasHeld = mouseHeld;
		}

		internal static void Reset()
		{
			axes.Clear(); buttons.Clear();
			pressed.Clear(); down.Clear(); up.Clear();
			mouseHeld = mouseWasHeld = mouseDown = false;
			touches = new Vector2[0];
			mousePosition = Vector3.zero;
			acceleration = Vector3.zero;
			gyroscope = new Gyroscope();
		}
	}

	public struct Touch
	{
		public Vector2 position { get; internal set; }
	}

	public class Gyroscope
	{
		internal Gyroscope() {}

		public Quaternion attitude { get; internal set; } = Quaternion.identity;
		public bool enabled { get; set; }
		public float updateInterval { get; set; }
	}

	public enum KeyCode { Escape = 27, F10 = 291 }

	public enum RuntimePlatform { WindowsPlayer = 2, WindowsEditor = 7, Android = 11 }

	public enum SystemLanguage
	{
		Catalan = 5, Czech = 7, Danish = 8, Dutch = 9, English = 10, Estonian = 11, Finnish = 13, French = 14,
		German = 15, Icelandic = 19, Italian = 21, Norwegian = 26, Polish = 27, Portuguese = 28, Romanian = 29,
		Russian = 30, Slovak = 32, Slovenian = 33, Spanish = 34, Swedish = 35, Turkish = 37,
		ChineseSimplified = 40, ChineseTraditional = 41
	}

	// Yield instructions a coroutine may return.
	public sealed class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForSecondsRealtime
	{
		internal readonly float seconds;
		public WaitForSecondsRealtime(float time) { seconds = time; }
	}

	// A running coroutine: the nested routines it is in, and what it waits for.
	public sealed class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal double until, realUntil;
		internal Coroutine waitFor;
		internal bool done;
		internal int frame;

		internal Coroutine(IEnumerator routine) { stack.Push(routine); }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute {}
}
