/*
 * Scrolls the renderer's main texture offset at the set speeds each frame, wrapping each offset
 * back below 1.
 */
using UnityEngine;
using System;

[Serializable]
public class UVscroll : MonoBehaviour {
	public float scrollSpeedU=1;
	public float scrollSpeedV=1;
	
	private float offsetU;
	private float offsetV;

	public virtual void Update() {
		offsetU += scrollSpeedU * Time.deltaTime;
		if (offsetU>1) offsetU-=1;
		offsetV += scrollSpeedV * Time.deltaTime;
		if (offsetV>1) offsetV-=1;
		GetComponent<Renderer>().material.mainTextureOffset=new Vector2(offsetU, offsetV);
	}
	
	public virtual void Main() {}
}
