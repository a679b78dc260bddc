/*
 * Sways this renderer's bump-map texture offset along a sine and cosine path, each within ±0.1,
 * driven by fixed time.
 */
using UnityEngine;

public 
class Sea : MonoBehaviour {
	
	
	public  float scrollSpeed1 = 1;
	public  float scrollSpeed2 = 1;
	private float offset1;
	private float offset2;
	
	void  FixedUpdate() {
		offset1 = 0.1f*Mathf.Sin(0.5f*scrollSpeed1*Time.fixedTime);
		offset2 = 0.1f*Mathf.Cos(0.5f*scrollSpeed2*Time.fixedTime);
		GetComponent<Renderer>().material.SetTextureOffset ("_BumpMap", new Vector2(offset1,offset2));
	}
}
