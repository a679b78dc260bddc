// Stand-in for Unity's Android Java bridge (UnityEngine.AndroidJavaObject, AndroidJavaClass) and the Android
// side it calls (outside service). Calls are recorded; a static "exit" quits through Application.Quit.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		// Every call made, as "class.member(args)".
		internal static List<string> calls = new List<string>();

		internal string className;

		internal AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public void CallStatic(string methodName, params object[] args)
		{
			string[] a = new string[args == null ? 0 : args.Length];
			for (int i = 0; i < a.Length; i++)
			{
				AndroidJavaObject o = args[i] as AndroidJavaObject;
				a[i] = o != null ? o.className : Convert.ToString(args[i]);
			}
			calls.Add(className + "." + methodName + "(" + string.Join(", ", a) + ")");
			if (methodName == "exit")
				Application.Quit();
		}

		// A static field's value: a Java object stands for itself as "class.field".
		public FieldType GetStatic<FieldType>(string fieldName)
		{
			calls.Add(className + "." + fieldName);
			return (FieldType)(object)new AndroidJavaObject(className + "." + fieldName);
		}

		internal static void Reset()
		{
			calls.Clear();
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
