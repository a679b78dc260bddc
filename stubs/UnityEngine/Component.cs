// Stand-in for Unity's Component, Behaviour and MonoBehaviour (UnityEngine): parts attached to a
// GameObject; GetComponent(s), tag, SendMessage; enabled; a script's print and coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Component : Object
	{
		internal Component() {}
		internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.tr; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>() { return go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return go.GetComponent(type); }

		// This object's and its active descendants' components of type T, depth first.
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Gather(go.tr, found);
			return found.ToArray();
		}

		static void Gather<T>(Transform t, List<T> found)
		{
			if (!t.go.activeInHierarchy) return;
			foreach (Component c in t.go.components)
				if (c is T x && !c.destroyed) found.Add(x);
			foreach (Transform child in t.children) Gather(child, found);
		}

		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }

		// Points a fresh clone (a copy of original) at the clone's own GameObject and parts.
		internal virtual void Relink(Component original, Dictionary<object, object> map)
		{
			go = (GameObject)map[original.go];
		}
	}

	public class Behaviour : Component
	{
		internal Behaviour() {}
		bool enabledValue = true;

		// Enabling a woken script runs its OnEnable.
		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (value == enabledValue) return;
				enabledValue = value;
				MonoBehaviour mb = this as MonoBehaviour;
				if (value && mb != null && mb.awoken && !destroyed && !go.isPrefab && go.activeInHierarchy)
					PlayerLoop.Call(mb, "OnEnable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		protected MonoBehaviour() {}
		internal bool awoken, started, queued;
		internal List<Coroutine> routines = new List<Coroutine>();

		public static void print(object message) { Debug.Log(message); }

		// Runs the routine to its first yield now; the player loop resumes it.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (destroyed || !go.activeInHierarchy)
			{
				Debug.Write("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine(routine);
			routines.Add(c);
			PlayerLoop.Step(this, c);
			return c;
		}

		internal override void Relink(Component original, Dictionary<object, object> map)
		{
			base.Relink(original, map);
			awoken = started = queued = false;
			routines = new List<Coroutine>();
		}
	}
}
