/*
 * Keeps this object centred on the camera found by FindObjectOfType at Start, copying the camera's
 * position every frame so it moves with the view.
 */
using UnityEngine;

public 
class Sky : MonoBehaviour {
	public Transform target;
	public Color fogColor = new Color(0.676f, 0.754f, 0.848f, 1.0f);
	public FogMode fogMode = FogMode.Exponential;
	public float fogDensity = 0.0001f;
	public Color ambientLight = new Color(0.435f, 0.478f, 0.498f, 1.0f);
	public Color globalColor = new Color(1.0f, 1.0f, 1.0f, 1);
	public Cubemap cubeMap;
	public Cubemap fogMap;
	
	
	void  Start (){
		target = ((Camera) Object.FindObjectOfType(typeof(Camera))).transform;
	}
	
	void  Update (){
		transform.position = target.position;
	}
}
