/*
 * Holds a fog density, which the constructor sets to 8E-05, and an array of objectives.
 */
using System;
using UnityEngine;

[Serializable]
public class Objectives : MonoBehaviour
{
	public float fogDensity;
	public Objective[] objectives;

	public virtual void Main()
	{
	}

	public Objectives()
	{
		fogDensity = 8E-05f;
	}
}
