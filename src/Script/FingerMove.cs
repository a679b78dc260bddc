/*
 * Animates an object with a sine wave each frame. The wave sets its Z rotation, the alpha of its
 * Image, or an offset along moveDir from its starting local position. isRotate takes precedence
 * over isBlink. Because 6.28 approximates 2π, freq is in cycles per second and phase is in cycles.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class FingerMove : MonoBehaviour {
	
	private Vector3 orgPos;

	//旋轉
	public bool isRotate=false;
	//閃爍
	public bool isBlink=false;
	
	public Vector3 moveDir;
	public float freq;
	public float mag ;
	public float phase ;


	// Use this for initialization
	void Start () {
		orgPos = transform.localPosition;
	}
	
	// Update is called once per frame
	void Update () {
	if(isRotate)
	{
		// This sets the absolute Z angle: mag 10 and freq 0.5 swing ±10° every 2 seconds.
		var rotateZ = mag * Mathf.Sin(6.28f * (freq * Time.time + phase));
		Vector3 angles = transform.eulerAngles;
		angles.z = rotateZ;
		transform.eulerAngles = angles;
	}
	else if(isBlink)
	{
		//閃爍並停止震動
		var blinkAlpha = 0.6f + 0.5f *Mathf.Sin(6.28f * (freq * Time.time + phase));
		// Alpha ranges from 0.1 to 1.1.
		Color color = ((Image) transform.GetComponent(typeof(Image))).color;
		color.a = blinkAlpha;
		((Image) transform.GetComponent(typeof(Image))).color = color;
	}
	else
	{
		transform.localPosition = orgPos + moveDir*(mag*Mathf.Sin(6.28f * (freq * Time.time + phase)));
	}
	} // End Update
	
	// Main function
	public void Main () {
	}
}
