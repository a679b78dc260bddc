// Blank placeholders for what a scene would have set in the editor: objects, components, art
// (materials, textures, sprites, sounds...) and the text files the scripts read.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Blank
{
	static readonly Assembly engine = typeof(UnityEngine.Object).Assembly;

	// creates a scene object (child of parent if given)
	public static GameObject Obj(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		return go;
	}

	// creates a child object with component T (UI types get a RectTransform first), returns T
	public static T Add<T>(string name, Transform parent = null) where T : Component
	{
		return (T)Add(typeof(T), name, parent);
	}

	// the object at path under parent ("a/b/c"), made where missing; UI objects (RectTransform)
	public static Transform Child(Transform parent, string path)
	{
		Transform t = parent;
		foreach (string name in path.Split('/'))
		{
			Transform next = t.Find(name);
			if (next == null)
			{
				GameObject go = Obj(name, t);
				go.AddComponent<RectTransform>();
				next = go.transform;
			}
			t = next;
		}
		return t;
	}

	// component T on the object at path under parent (see Child), added if missing
	public static T Ui<T>(Transform parent, string path) where T : Component
	{
		GameObject go = Child(parent, path).gameObject;
		T c = go.GetComponent<T>();
		return c != null ? c : go.AddComponent<T>();
	}

	// fills every public instance field of c whose type is an engine (UnityEngine.*) Object type and is null with a blank
	// of that type (a child object named after the field for GameObject/Component types; new Material/Texture/... for assets);
	// engine-type arrays get the length given in `lengths` (field name -> length) and blank elements (null elements of a
	// set array are filled too); other arrays named in `lengths` get that length; fields of the game's own types are never
	// filled (the builder sets them); returns c
	public static T Fill<T>(T c, params (string field, int length)[] lengths) where T : Component
	{
		foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = f.FieldType;
			object value = f.GetValue(c);
			if (type.IsArray)
			{
				Type e = type.GetElementType();
				Array a = (Array)value;
				if (a == null)
				{
					int n = 0;
					foreach ((string field, int length) l in lengths)
						if (l.field == f.Name)
							n = l.length;
					if (!IsEngine(e) && n == 0)
						continue;
					a = Array.CreateInstance(e, n);
					f.SetValue(c, a);
				}
				if (IsEngine(e))
					for (int i = 0; i < a.Length; i++)
						if (a.GetValue(i) == null)
							a.SetValue(Make(e, f.Name + " (" + i + ")", c.transform), i);
			}
			else if (value == null && IsEngine(type))
				f.SetValue(c, Make(type, f.Name, c.transform));
		}
		return c;
	}

	// a TextAsset with the text of src/Texts/<file> (the host copies src/Texts to its output folder)
	public static TextAsset Text(string file)
	{
		TextAsset t = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Texts", file)));
		t.name = Path.GetFileNameWithoutExtension(file);
		return t;
	}

	static bool IsEngine(Type t)
	{
		return t.Assembly == engine && typeof(UnityEngine.Object).IsAssignableFrom(t) && !t.IsAbstract;
	}

	static object Add(Type type, string name, Transform parent)
	{
		GameObject go = Obj(name, parent);
		if (type == typeof(RectTransform) || type.Namespace == "UnityEngine.UI")
			go.AddComponent<RectTransform>();
		if (typeof(Transform).IsAssignableFrom(type))
			return go.transform;
		return go.AddComponent(type);
	}

	// a blank of an engine type: GameObject, a component on a new child, or a new asset
	static object Make(Type type, string name, Transform parent)
	{
		if (type == typeof(GameObject))
			return Obj(name, parent);
		if (typeof(Component).IsAssignableFrom(type))
			return Add(type, name, parent);
		UnityEngine.Object o = (UnityEngine.Object)Activator.CreateInstance(type, true);
		o.name = name;
		return o;
	}
}
