// Stand-in for Unity's GameObject (UnityEngine): a named object holding a Transform and components,
// with active state, tag and layer; GameObject.Find by name or path; SendMessage to its scripts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal Transform tr;
		internal bool activeSelfValue = true;
		internal bool isPrefab;   // true for the whole hierarchy under a prefab root
		internal bool keep;       // DontDestroyOnLoad (set on a root)
		internal string tag = "Untagged";
		int layerValue;

		internal GameObject() : this("New Game Object") {}
		internal GameObject(string name)
		{
			this.name = name;
			tr = new Transform();
			tr.go = this;
			components.Add(tr);
			PlayerLoop.objects.Add(this);
		}

		public Transform transform { get { return tr; } }
		public int layer { get { return layerValue; } set { layerValue = value; } }
		public bool activeSelf { get { return activeSelfValue; } }

		internal bool activeInHierarchy
		{
			get
			{
				for (Transform t = tr; t != null; t = t.parentT)
					if (!t.go.activeSelfValue) return false;
				return true;
			}
		}

		internal GameObject Root
		{
			get { Transform t = tr; while (t.parentT != null) t = t.parentT; return t.go; }
		}

		// Every scene (not prefab) GameObject active in the hierarchy and not destroyed; tolerates changes while iterating.
		internal static IEnumerable<GameObject> SceneObjects()
		{
			List<GameObject> all = PlayerLoop.objects;
			for (int i = 0; i < all.Count; i++)
			{
				GameObject go = all[i];
				if (!go.destroyed && !go.isPrefab && go.activeInHierarchy) yield return go;
			}
		}

		// Activating runs Awake/OnEnable of the scripts that wake up; deactivating stops their coroutines.
		public void SetActive(bool value)
		{
			if (value == activeSelfValue) return;
			activeSelfValue = value;
			if (isPrefab || destroyed) return;
			if (value && activeInHierarchy) Activated(tr);
			if (!value) Deactivated(tr);
		}

		static void Activated(Transform t)
		{
			if (!t.go.activeSelfValue) return;
			foreach (Component c in t.go.components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.destroyed) continue;
				if (!mb.awoken) PlayerLoop.Wake(mb);
				else if (mb.enabled) PlayerLoop.Call(mb, "OnEnable");
			}
			foreach (Transform c in t.children.ToArray()) Activated(c);
		}

		static void Deactivated(Transform t)
		{
			foreach (Component c in t.go.components)
				if (c is MonoBehaviour mb) mb.routines.Clear();
			foreach (Transform c in t.children) Deactivated(c);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type componentType)
		{
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				if (componentType == typeof(RectTransform) && !(tr is RectTransform)) tr.ReplaceBy(new RectTransform());
				return tr;
			}
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.go = this;
			components.Add(c);
			if (c is MonoBehaviour mb)
			{
				PlayerLoop.behaviours.Add(mb);
				PlayerLoop.Wake(mb);
			}
			return c;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return default(T);
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		// An active scene object by name, or by path ("a/b/c"; a leading '/' means from a root).
		public static GameObject Find(string name)
		{
			bool fromRoot = name.StartsWith("/");
			string path = fromRoot ? name.Substring(1) : name;
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in SceneObjects())
			{
				if (go.name != first || (fromRoot && go.tr.parentT != null)) continue;
				if (slash < 0) return go;
				Transform t = go.tr.Find(path.Substring(slash + 1));
				if (t != null && t.go.activeInHierarchy) return t.go;
			}
			return null;
		}

		internal void SendMessage(string methodName) { Send(methodName, null, false, true); }
		internal void SendMessage(string methodName, object value) { Send(methodName, value, true, true); }

		// SendMessage without the "no receiver" complaint (used by the physics stand-in).
		internal void Message(string method, object arg, bool hasArg) { Send(method, arg, hasArg, false); }

		// Calls the method on every script of this active object that has it (public or not, inherited).
		void Send(string method, object arg, bool hasArg, bool requireReceiver)
		{
			bool found = false;
			if (!destroyed && activeInHierarchy)
			{
				foreach (Component c in components.ToArray())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed) continue;
					if (PlayerLoop.Call(mb, method, arg, hasArg)) found = true;
				}
			}
			if (!found && requireReceiver) Debug.Write("SendMessage " + method + " has no receiver!");
		}
	}
}
