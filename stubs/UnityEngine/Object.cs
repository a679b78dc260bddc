// Stand-in for Unity's Object (UnityEngine): the base of every engine object. A destroyed object equals
// null and is false, as in Unity. Destroy (at the end of the frame or after a delay), DontDestroyOnLoad,
// Instantiate (clones a GameObject hierarchy, remapping references into it and deep-copying
// [Serializable] data), FindObjectOfType / FindObjectsOfType (active scene objects only).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objName;
		internal bool destroyed;

		internal Object() {}

		// A component's name is its GameObject's name.
		public string name
		{
			get { Component c = this as Component; return c != null && c.go != null ? c.go.name : objName; }
			internal set { Component c = this as Component; if (c != null && c.go != null) c.go.name = value; else objName = value; }
		}

		internal static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = ReferenceEquals(a, null), bn = ReferenceEquals(b, null);
			if (an && bn) return true;
			if (bn) return a.destroyed;
			if (an) return b.destroyed;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }

		public override bool Equals(object o) { return o is Object other ? this == other : (o == null && destroyed); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		// Destroy: a GameObject (with its children), a component, or an asset, at the end of this frame.
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		// Destroy after t seconds of scaled time (at the end of the frame they run out in).
		public static void Destroy(Object obj, float t)
		{
			if (!Alive(obj)) return;
			PlayerLoop.pendingDestroys.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
		}

		// Keeps the object's root GameObject through scene loads.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.go;
			// Keeps the root even when given a child. Unity only keeps root GameObjects and warns
			// for others.
			if (go != null) go.Root.keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			Object[] all = FindObjectsOfType(type);
			return all.Length > 0 ? all[0] : null;
		}
		// Returns an array of the asked type (so a cast to e.g. JSInterface[] works).
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			if (type == typeof(GameObject))
			{
				foreach (GameObject go in GameObject.SceneObjects()) found.Add(go);
			}
			else
			{
				foreach (Component c in SceneComponents<Component>())
					if (type.IsInstanceOfType(c)) found.Add(c);
			}
			Array a = Array.CreateInstance(type, found.Count);
			for (int i = 0; i < found.Count; i++) a.SetValue(found[i], i);
			return (Object[])a;
		}

		// Components of type T on GameObjects active in the hierarchy, in the scene (not prefabs), not destroyed.
		internal static IEnumerable<T> SceneComponents<T>() where T : Component
		{
			foreach (GameObject go in GameObject.SceneObjects())
			{
				List<Component> cs = go.components;
				for (int i = 0; i < cs.Count; i++)
				{
					T c = cs[i] as T;
					if (c != null && !c.destroyed) yield return c;
				}
			}
		}

		public static Object Instantiate(Object original) { return Clone(original, null); }
		internal static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, new KeyValuePair<Vector3, Quaternion>(position, rotation));
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Instantiate((Object)original, position, rotation);
		}

		static Object Clone(Object original, KeyValuePair<Vector3, Quaternion>? pose)
		{
			if (!Alive(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject root = original as GameObject ?? (original as Component)?.go;
			if (root == null)
			{
				Object copy = (Object)original.MemberwiseClone();
				copy.objName = original.objName + "(Clone)";
				Dictionary<object, object> none = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
				WalkFields(copy, none, 0);
				return copy;
			}
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<GameObject> originals = new List<GameObject>();
			Collect(root.tr, originals);
			foreach (GameObject g in originals)
			{
				GameObject cg = (GameObject)g.MemberwiseClone();
				cg.destroyed = false; cg.keep = false; cg.isPrefab = false;
				cg.components = new List<Component>();
				map[g] = cg;
				foreach (Component c in g.components)
				{
					// Copies every field, private and [NonSerialized] ones too. Unity's
					// Instantiate copies only serialized fields and leaves the rest at their
					// initial values.
					Component cc = (Component)c.MemberwiseClone();
					cc.destroyed = false;
					cg.components.Add(cc);
					map[c] = cc;
				}
				cg.tr = (Transform)map[g.tr];
			}
			foreach (GameObject g in originals)
				foreach (Component c in g.components)
					((Component)map[c]).Relink(c, map);
			foreach (GameObject g in originals)
				foreach (Component c in ((GameObject)map[g]).components)
					WalkFields(c, map, 0);

			GameObject clone = (GameObject)map[root];
			Transform t = clone.tr;
			t.parentT = null;
			clone.name = root.name + "(Clone)";
			if (pose.HasValue) { t.lp = pose.Value.Key; t.lr = pose.Value.Value; }
			else { t.lp = root.tr.position; t.lr = root.tr.rotation; t.ls = root.tr.lossyScale; }
			List<MonoBehaviour> wake = new List<MonoBehaviour>();
			foreach (GameObject g in originals)
			{
				GameObject cg = (GameObject)map[g];
				PlayerLoop.objects.Add(cg);
				foreach (Component c in cg.components)
					if (c is MonoBehaviour mb) { PlayerLoop.behaviours.Add(mb); wake.Add(mb); }
			}
			foreach (MonoBehaviour mb in wake) PlayerLoop.Wake(mb);
			return (Object)map[original];
		}

		static void Collect(Transform t, List<GameObject> into)
		{
			into.Add(t.go);
			foreach (Transform c in t.children) Collect(c, into);
		}

		// Per type, the instance fields whose values may need remapping or copying (the engine's own
		// object, component and transform bookkeeping is cloned by hand and left out).
		static readonly Dictionary<Type, FieldInfo[]> walkFields = new Dictionary<Type, FieldInfo[]>();
		static readonly Type[] core = { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour),
			typeof(Transform), typeof(RectTransform), typeof(GameObject) };
		static readonly MethodInfo shallow = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static FieldInfo[] Fields(Type t)
		{
			FieldInfo[] r;
			if (walkFields.TryGetValue(t, out r)) return r;
			List<FieldInfo> list = new List<FieldInfo>();
			for (Type b = t; b != null && b != typeof(object); b = b.BaseType)
			{
				if (Array.IndexOf(core, b) >= 0) continue;
				foreach (FieldInfo f in b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!Plain(f.FieldType)) list.Add(f);
			}
			r = list.ToArray();
			walkFields[t] = r;
			return r;
		}

		// Values of these types are copied as they are.
		static bool Plain(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsPointer || typeof(Delegate).IsAssignableFrom(t)) return true;
			if (t.IsValueType) return !UserData(t) || Fields(t).Length == 0;
			return false;
		}

		// A [Serializable] class or struct of the game's own (not the engine's or the runtime's).
		static bool UserData(Type t)
		{
			return t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(Object).Assembly && t.Assembly != typeof(object).Assembly;
		}

		static void WalkFields(object obj, Dictionary<object, object> map, int depth)
		{
			foreach (FieldInfo f in Fields(obj.GetType()))
				f.SetValue(obj, Copy(f.GetValue(obj), map, depth));
		}

		// As Unity's serializer: references into the cloned hierarchy point at the clone's parts, arrays and
		// Lists are the clone's own, [Serializable] data is deep-copied; other references are shared.
		static object Copy(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object o) { object c; return map.TryGetValue(o, out c) ? c : o; }
			Type t = v.GetType();
			if (t.IsArray)
			{
				Array a = (Array)v;
				if (a.Rank != 1 || Plain(t.GetElementType())) return a.Clone();
				Array n = Array.CreateInstance(t.GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(Copy(a.GetValue(i), map, depth), i);
				return n;
			}
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList l = (IList)v, n = (IList)Activator.CreateInstance(t, l.Count);
				foreach (object e in l) n.Add(Copy(e, map, depth));
				return n;
			}
			if (depth > 7 || Plain(t) || !UserData(t)) return v;
			object copy = t.IsValueType ? v : shallow.Invoke(v, null);
			WalkFields(copy, map, depth + 1);
			return copy;
		}
	}
}
