// Stand-in for Unity's player loop (UnityEngine): the world's objects, script messages called by
// reflection (Awake, OnEnable, Start, FixedUpdate, Update, OnGUI), coroutines, pending destroys and
// scene loads; and StandIn, the host's handle on the stand-in engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal static class PlayerLoop
	{
		internal const float FixedStep = 0.02f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static List<KeyValuePair<Object, double>> pendingDestroys = new List<KeyValuePair<Object, double>>();
		internal static int building;
		internal static List<MonoBehaviour> deferred = new List<MonoBehaviour>();
		internal static int frameCount;

		// Awake (then OnEnable if enabled) of a script whose object is active in the scene; deferred inside StandIn.Build.
		internal static void Wake(MonoBehaviour b)
		{
			if (b.awoken || b.destroyed || b.go.isPrefab || !b.go.activeInHierarchy) return;
			if (building > 0)
			{
				if (!b.queued) { b.queued = true; deferred.Add(b); }
				return;
			}
			b.awoken = true;
			Call(b, "Awake");
			if (b.enabled && !b.destroyed && b.go.activeInHierarchy) Call(b, "OnEnable");
		}

		internal static void Build(Action build)
		{
			building++;
			try { build(); }
			finally { building--; }
			if (building > 0) return;
			List<MonoBehaviour> list = deferred;
			deferred = new List<MonoBehaviour>();
			foreach (MonoBehaviour b in list) b.queued = false;
			foreach (MonoBehaviour b in list) Wake(b);
		}

		// A script ticks when woken, enabled, not destroyed and its object is active in the scene.
		static bool Ticks(MonoBehaviour b)
		{
			return b.awoken && b.enabled && !b.destroyed && !b.go.isPrefab && b.go.activeInHierarchy;
		}

		internal static void Frame()
		{
			frameCount++;
			Time.Advance();
			Input.NextFrame();
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.started || !Ticks(b)) continue;
				b.started = true;
				IEnumerator e = Call(b, "Start") as IEnumerator;
				if (e != null) b.StartCoroutine(e);
			}
			while (Time.timeScale > 0f && Time.fixedNow + FixedStep <= Time.now + 1e-6)
			{
				Time.fixedNow += FixedStep;
				Time.inFixed = true;
				try
				{
					Tick("FixedUpdate");
					Physics.Step(FixedStep);
				}
				finally { Time.inFixed = false; }
			}
			Tick("Update");
			foreach (MonoBehaviour b in behaviours.ToArray())
			{
				if (b.destroyed || b.routines.Count == 0 || !b.go.activeInHierarchy) continue;
				foreach (Coroutine c in b.routines.ToArray())
					if (!c.done && c.frame != frameCount && Ready(c)) Step(b, c);
				b.routines.RemoveAll(c => c.done);
			}
			Tick("OnGUI");
			DestroyDue();
			if (SceneManager.pending >= 0)
			{
				int i = SceneManager.pending;
				SceneManager.pending = -1;
				SceneManager.LoadNow(i);
			}
		}

		static void Tick(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (b.started && Ticks(b)) Call(b, message);
		}

		// Coroutines --------------------------------------------------------------------------------

		static bool Ready(Coroutine c)
		{
			if (c.waitFor != null && !c.waitFor.done) return false;
			return Time.now + 1e-6 >= c.until && Time.real + 1e-6 >= c.realUntil;
		}

		// Runs the routine to its next yield: null (next frame), WaitForSeconds, WaitForSecondsRealtime,
		// a Coroutine (until it ends) or a nested IEnumerator (run in place until it ends).
		internal static void Step(MonoBehaviour b, Coroutine c)
		{
			c.frame = frameCount;
			c.waitFor = null;
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { LogException(e); more = false; c.stack.Clear(); }
				if (!more) { if (c.stack.Count > 0) c.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
				if (y is WaitForSeconds w) c.until = Time.now + w.seconds;
				else if (y is WaitForSecondsRealtime r) c.realUntil = Time.real + r.seconds;
				else if (y is Coroutine other) c.waitFor = other;
				return;
			}
			c.done = true;
		}

		// Destroys -----------------------------------------------------------------------------------

		static void DestroyDue()
		{
			List<KeyValuePair<Object, double>> due = pendingDestroys.FindAll(p => p.Value <= Time.now + 1e-6);
			pendingDestroys.RemoveAll(p => p.Value <= Time.now + 1e-6);
			foreach (KeyValuePair<Object, double> p in due) DestroyNow(p.Key);
		}

		internal static void DestroyNow(Object o)
		{
			if (!Object.Alive(o)) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				Transform p = go.tr.parentT;
				if (!ReferenceEquals(p, null)) p.children.Remove(go.tr);
				Kill(go);
				return;
			}
			Component c = o as Component;
			if (c is Transform) { Debug.Write("Can't destroy Transform component of '" + c.name + "'."); return; }
			o.destroyed = true;
			if (c != null)
			{
				c.go.components.Remove(c);
				if (c is MonoBehaviour mb) Drop(mb);
			}
		}

		static void Kill(GameObject go)
		{
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				if (c is MonoBehaviour mb) Drop(mb);
			}
			foreach (Transform t in go.tr.children) Kill(t.go);
		}

		static void Drop(MonoBehaviour mb)
		{
			behaviours.Remove(mb);
			mb.routines.Clear();
		}

		// Script messages ----------------------------------------------------------------------------

		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		// The most derived method of that name taking argc parameters (public or not, inherited), or null.
		static MethodInfo Find(Type type, string name, int argc)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name, argc), out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == argc && !mi.IsGenericMethodDefinition) { m = mi; break; }
			methods[(type, name, argc)] = m;
			return m;
		}

		// Calls a parameterless message; returns what it returned (null when it has none).
		internal static object Call(MonoBehaviour b, string name)
		{
			MethodInfo m = Find(b.GetType(), name, 0);
			return m == null ? null : Invoke(m, b, null);
		}

		// SendMessage: a one-parameter method gets the argument, else a parameterless one is called. True if found.
		internal static bool Call(MonoBehaviour b, string name, object arg, bool hasArg)
		{
			MethodInfo m = hasArg ? Find(b.GetType(), name, 1) : null;
			if (m != null) { Invoke(m, b, new object[] { arg }); return true; }
			m = Find(b.GetType(), name, 0);
			if (m != null) { Invoke(m, b, null); return true; }
			return false;
		}

		static object Invoke(MethodInfo m, object target, object[] args)
		{
			try { return m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException ?? e); }
			catch (ArgumentException e) { LogException(e); }
			return null;
		}

		// As Unity logs a script's exception: "Type: message" and the first line of the stack; counted.
		internal static void LogException(Exception e)
		{
			string trace = e.StackTrace ?? "";
			int nl = trace.IndexOf('\n');
			Debug.Write(e.GetType().Name + ": " + e.Message + "\n" + (nl < 0 ? trace : trace.Substring(0, nl)).Trim());
			StandIn.Errors++;
		}

		internal static void Reset()
		{
			objects.Clear();
			behaviours.Clear();
			pendingDestroys.Clear();
			deferred.Clear();
			building = 0;
			frameCount = 0;
			SceneManager.pending = -1;
		}
	}

	// The host's (and the tests') handle on the stand-in engine.
	public static class StandIn
	{
		// Script exceptions counted since Reset (each is also printed and kept in Log).
		public static int Errors;
		// Lines logged since Reset: Debug.Log, print, script exceptions, engine complaints.
		public static List<string> Log = new List<string>();
		// Set by Application.Quit.
		public static bool QuitRequested;

		// A new empty world: no objects, time 0, timeScale 1, input and resources cleared, screen size restored,
		// PlayerPrefs loaded from that folder, no errors or log; registered scene builders stay.
		public static void Reset(string persistentDataPath)
		{
			PlayerLoop.Reset();
			Time.Reset();
			Input.Reset();
			Resources.items.Clear();
			Errors = 0;
			Log.Clear();
			QuitRequested = false;
			Application.dataFolder = persistentDataPath;
			Screen.w = Screen.setW;
			Screen.h = Screen.setH;
			PlayerPrefs.Load();
			MediaGlobals.Reset();
			UnityEngine.Purchasing.StandInStore.Reset();
			StandInSocial.Reset();
			AndroidJavaObject.Reset();
		}

		// SceneManager.LoadScene(index) ends the frame, destroys the scene objects not kept by DontDestroyOnLoad, then builds this.
		public static void RegisterScene(int index, Action build) { SceneManager.builders[index] = build; }

		// Loads a registered scene now.
		public static void LoadScene(int index) { SceneManager.LoadNow(index); }

		// Runs code that creates scene objects; Awake and OnEnable of every script created in it run after it returns.
		public static void Build(Action build) { PlayerLoop.Build(build); }

		// Makes a hierarchy a prefab: outside the scene, never ticks, never found, no Awake; only its clones live.
		public static void Prefab(GameObject root) { MarkPrefab(root.transform); }

		static void MarkPrefab(Transform t)
		{
			t.go.isPrefab = true;
			foreach (Transform c in t.children) MarkPrefab(c);
		}

		// What Resources.Load(path) returns.
		public static void AddResource(string path, Object o) { Resources.items[path] = o; }

		// Runs one player-loop frame (0.02 s of unscaled time).
		public static void Frame() { PlayerLoop.Frame(); }

		// Runs n frames.
		public static void Frames(int n) { for (int i = 0; i < n; i++) PlayerLoop.Frame(); }

		// Input.GetAxis(name) gives this value.
		public static void SetAxis(string name, float value) { Input.axes[name] = value; }

		// Input.GetButton(name) gives this state.
		public static void SetButton(string name, bool down) { Input.buttons[name] = down; }

		// The key goes down: GetKeyDown is true in the next frame, GetKeyUp in the frame after.
		public static void PressKey(KeyCode key) { Input.pressed.Add(key); }

		// Mouse position and left button; GetMouseButtonDown(0) is true in the first frame the button is down.
		public static void SetMouse(Vector3 position, bool down) { Input.mousePosition = position; Input.mouseHeld = down; }

		// The touches now on the screen (none when empty).
		public static void SetTouches(params Vector2[] positions) { Input.touches = (Vector2[])positions.Clone(); }

		// Input.acceleration gives this value.
		public static void SetAcceleration(Vector3 value) { Input.acceleration = value; }

		// Application.systemLanguage: a SystemLanguage name; default the env var GAME_LANGUAGE, else English.
		public static string Language { get; set; }
	}
}
