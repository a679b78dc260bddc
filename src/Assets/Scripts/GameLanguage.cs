/*
 * Keeps an inspector-assigned array of mission text assets; Main is empty.
 */
using UnityEngine;
using System;


[Serializable]
public class GameLanguage : MonoBehaviour
{
 	public TextAsset[] missionTexts;

	public virtual void Main()
	{
		
	}
}
