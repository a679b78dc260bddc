/*
 * Start prints a mission sentence with its rich-text tags removed. GetMethod logs each public
 * method of System.String as its return type, its name and a comma-separated list of parameter
 * types.
 */
using System.Reflection;
using System;
using UnityEngine;
using System.Text.RegularExpressions;

[Serializable]
public class StringTest : MonoBehaviour {
	public virtual void Start () {
		string text = "Protect the <color=lime>convoy</color> from enemy <color=red>fighter.</color>";
		// The pattern matches '<' up to the next '>', so both opening and closing colour tags are
		// dropped.
		string noSgin = Regex.Replace(text, "<[^>]*>", String.Empty);
		
		print (noSgin);
	}
	
	public virtual void GetMethod () {
		var type = typeof(String);
		var mis = type.GetMethods();
		for (var j = 0; j < mis.Length; j++) {
			var str =  String.Format("{0} {1} (", mis[j].ReturnType, mis[j].Name);
			var prms = mis[j].GetParameters();
			for (var i = 0; i < prms.Length; i++) {
				// A separator follows every parameter except the last.
				str += String.Format("{0}{1}", prms[i].ParameterType, 
					(i != prms.Length - 1) ? ", " : String.Empty);
			}
			str += ")";
			Debug.Log(str);
		}
	}
}
