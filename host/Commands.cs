// The Unity player's part: starts the game (scenes 0-2 registered, scene 0 loaded) and runs typed commands,
// one a line: a click (a public method of a behaviour in the scene, as its button calls it), frames, the input
// device, the UI texts on screen, quit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public static class Commands
{
	// set by `quit`
	public static bool Quit;

	public const string Help =
		"commands: <Method> [arg] (a click: e.g. ButtonCampaigns, ButtonCampaign 0; <Type>.<Method> [arg] picks the behaviour),\n" +
		"  wait N (frames), key <KeyCode> (pressed and let go, 2 frames), axis <name> <value>, button <name> 0|1,\n" +
		"  mouse X Y 0|1 (the pointer, left button held; 1 frame), touch X Y (one finger; touch alone lifts it),\n" +
		"  tilt X Y Z (the acceleration), bar <name> <value> (a Slider or Scrollbar moved), texts (the UI texts on screen), quit";

	// the handler each bar's value-changed event calls, as the scenes wire it
	static readonly Dictionary<string, string> barEvents = new Dictionary<string, string> { { "Scrollbar-volume", "BarVolume" } };

	// billing's callbacks: they grant what was paid, so no click reaches them
	static readonly string[] grants = { "ProductReceived", "jsProductReceived" };

	// a new game: the stand-in reset to the data folder, the scenes registered, the prefabs made, scene 0 loaded
	public static void Start(string dataPath)
	{
		Quit = false;
		StandIn.Reset(dataPath);
		GameData.gameSave = null;	// a fresh start loads the save again
		StandIn.RegisterScene(0, SplashScene.Build);
		StandIn.RegisterScene(1, MenuScene.Build);
		StandIn.RegisterScene(2, GameScene.Build);
		StandIn.Build(Prefabs.Build);
		StandIn.LoadScene(0);
	}

	// runs one typed command and returns what it prints (empty for most)
	public static string Run(string line)
	{
		string[] words = line.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return string.Empty;
		string arg = words.Length > 1 ? string.Join(" ", words.Skip(1)) : null;
		switch (words[0])
		{
			case "quit":
				Quit = true;
				return string.Empty;
			case "help":
				return Help;
			case "wait":
				int n;
				if (words.Length != 2 || !int.TryParse(words[1], out n) || n < 0)
					return "wait N: N frames";
				StandIn.Frames(n);
				return string.Empty;
			case "key":
				KeyCode key;
				if (words.Length != 2 || !Enum.TryParse(words[1], true, out key))
					return "key <KeyCode>, e.g. key Escape";
				StandIn.PressKey(key);
				StandIn.Frames(2);
				return string.Empty;
			case "axis":
				float v;
				if (words.Length != 3 || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out v))
					return "axis <name> <value>, e.g. axis Vertical -1";
				StandIn.SetAxis(words[1], v);
				return string.Empty;
			case "button":
				bool down;
				if (words.Length != 3 || !TryBool(words[2], out down))
					return "button <name> 0|1, e.g. button Fire1 1";
				StandIn.SetButton(words[1], down);
				return string.Empty;
			case "mouse":
				float[] m = Numbers(words, 3);
				if (m == null || (m[2] != 0f && m[2] != 1f))
					return "mouse X Y 0|1, e.g. mouse 640 360 1";
				StandIn.SetMouse(new Vector3(m[0], m[1], 0f), m[2] == 1f);
				StandIn.Frames(1);
				return string.Empty;
			case "touch":
				float[] t = Numbers(words, 2);
				if (t == null && words.Length != 1)
					return "touch X Y (one finger), or touch (lifted)";
				StandIn.SetTouches(t == null ? new Vector2[0] : new[] { new Vector2(t[0], t[1]) });
				return string.Empty;
			case "tilt":
				float[] a = Numbers(words, 3);
				if (a == null)
					return "tilt X Y Z, e.g. tilt 0 -0.6 -0.8";
				StandIn.SetAcceleration(new Vector3(a[0], a[1], a[2]));
				return string.Empty;
			case "bar":
				float to = 0f;
				bool number = words.Length == 3 && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out to);
				Selectable bar = !number ? null : UnityEngine.Object.SceneComponents<Selectable>()
					.FirstOrDefault(s => (s is Slider || s is Scrollbar) && s.name == words[1] && s.gameObject.activeInHierarchy);
				if (bar == null)
					return "bar <name> <value>: an active Slider or Scrollbar, e.g. bar Scrollbar-volume 0.5";
				if (bar is Slider)
					((Slider)bar).value = to;
				else
					((Scrollbar)bar).value = to;
				string handler;
				return barEvents.TryGetValue(bar.name, out handler) ? Click(handler, null, false) : string.Empty;
			case "texts":
				return Texts();
			default:
				return Click(words[0], words.Length > 2 ? null : arg, words.Length > 2);
		}
	}

	// calls the public method on the scene's behaviour that has it (the scene's own before the kept ones), then a frame
	static string Click(string name, string arg, bool tooMany)
	{
		if (tooMany)
			return name + ": one argument at most";
		string typeName = null;
		int dot = name.LastIndexOf('.');
		if (dot > 0)
		{
			typeName = name.Substring(0, dot);
			name = name.Substring(dot + 1);
		}
		if (grants.Contains(name))
			return name + ": billing's callback, not a click";
		int args = arg == null ? 0 : 1;
		List<MonoBehaviour> behaviours = UnityEngine.Object.SceneComponents<MonoBehaviour>()
			.Where(b => b.enabled && (typeName == null || b.GetType().Name == typeName))
			.OrderBy(b => b.gameObject.Root.keep ? 1 : 0).ToList();
		foreach (MonoBehaviour b in behaviours)
		{
			MethodInfo m = b.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance)
				.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args && x.DeclaringType.Assembly != typeof(MonoBehaviour).Assembly);
			if (m == null)
				continue;
			object[] values = new object[args];
			if (args == 1)
			{
				Type p = m.GetParameters()[0].ParameterType;
				object value = Parse(arg, p);
				if (value == null)
					return name + ": '" + arg + "' is not " + (p == typeof(bool) ? "0 or 1" : p == typeof(float) ? "a number" : p == typeof(int) || p == typeof(long) ? "a whole number" : "a " + p.Name);
				values[0] = value;
			}
			try
			{
				m.Invoke(b, values);
			}
			catch (TargetInvocationException e)
			{
				PlayerLoop.LogException(e.InnerException ?? e);	// as the stand-in logs a script's exception
			}
			StandIn.Frames(1);
			return string.Empty;
		}
		return "no active behaviour in the scene has a public " + name + "(" + (args == 1 ? "arg" : "") + ") (try help)";
	}

	static object Parse(string s, Type t)
	{
		CultureInfo inv = CultureInfo.InvariantCulture;
		if (t == typeof(string))
			return s;
		if (t == typeof(bool))
		{
			bool b;
			return TryBool(s, out b) ? (object)b : null;
		}
		if (t == typeof(int))
		{
			int i;
			return int.TryParse(s, NumberStyles.Integer, inv, out i) ? (object)i : null;
		}
		if (t == typeof(long))
		{
			long l;
			return long.TryParse(s, NumberStyles.Integer, inv, out l) ? (object)l : null;
		}
		if (t == typeof(float))
		{
			float f;
			return float.TryParse(s, NumberStyles.Float, inv, out f) ? (object)f : null;
		}
		return null;
	}

	// the n numbers after the command word, or null
	static float[] Numbers(string[] words, int n)
	{
		float[] r = new float[n];
		for (int i = 0; i < n; i++)
			if (words.Length != n + 1 || !float.TryParse(words[i + 1], NumberStyles.Float, CultureInfo.InvariantCulture, out r[i]))
				return null;
		return r;
	}

	static bool TryBool(string s, out bool b)
	{
		b = s == "1" || s.Equals("true", StringComparison.OrdinalIgnoreCase) || s.Equals("on", StringComparison.OrdinalIgnoreCase);
		return b || s == "0" || s.Equals("false", StringComparison.OrdinalIgnoreCase) || s.Equals("off", StringComparison.OrdinalIgnoreCase);
	}

	// the UI texts now on screen, in hierarchy order: "path: text" (texts that are empty, disabled or scaled to nothing left out)
	static string Texts()
	{
		List<GameObject> roots = new List<GameObject>();
		List<KeyValuePair<List<int>, string>> lines = new List<KeyValuePair<List<int>, string>>();
		foreach (Text t in UnityEngine.Object.SceneComponents<Text>())
		{
			Vector3 s = t.transform.lossyScale;
			if (!t.enabled || t.text.Length == 0 || s.x == 0f || s.y == 0f)
				continue;
			List<int> key = new List<int>();
			string path = t.gameObject.name;
			Transform x = t.transform;
			for (; x.parent != null; x = x.parent)
			{
				key.Insert(0, x.parent.children.IndexOf(x));
				path = x.parent.name + "/" + path;
			}
			if (!roots.Contains(x.gameObject))
				roots.Add(x.gameObject);
			key.Insert(0, roots.IndexOf(x.gameObject));
			lines.Add(new KeyValuePair<List<int>, string>(key, path + ": " + t.text.Replace("\n", " | ")));
		}
		lines.Sort((a, b) => Compare(a.Key, b.Key));
		StringBuilder sb = new StringBuilder();
		foreach (KeyValuePair<List<int>, string> l in lines)
			sb.AppendLine(l.Value);
		return sb.ToString().TrimEnd('\r', '\n');
	}

	static int Compare(List<int> a, List<int> b)
	{
		for (int i = 0; i < a.Count && i < b.Count; i++)
			if (a[i] != b[i])
				return a[i].CompareTo(b[i]);
		return a.Count.CompareTo(b.Count);
	}
}
