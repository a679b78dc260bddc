/*
 * On-screen joystick: the first touch inside the stick area sets an offset from the centre, the
 * nub follows it, and the value eases back to centre when nothing touches.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

[Serializable]
public class TouchStick : MonoBehaviour {
	public Vector2 joystick=Vector2.zero;
	public RectTransform nub;
	public Text textDebug;

    public RectTransform rt;
	public Rect rect;
	
	private int i;
	private Vector3[] corners;
	private Vector2 center;
	private float width;
	
	public virtual void Start() {
		rt=GetComponent<RectTransform>();
		corners=new Vector3[4];
		rt.GetWorldCorners(corners);
		// The touch area reaches 60 units past each edge, and the centre is offset by half the
		// width on both axes.
		rect=new Rect(corners[0].x-60, corners[0].y-60, corners[2].x-corners[0].x+120, corners[2].y-corners[0].y+120);
		width=corners[2].x-corners[0].x;
		center=new Vector2(corners[0].x+0.5f*width, corners[0].y+0.5f*width);
	}

	public virtual void Update() {
		bool touched=false;
		for (i=0;i<Input.touchCount;i++) {
			if (rect.Contains(Input.GetTouch(i).position)) {
				// The offset is scaled by 1.1/width and clamped to ±0.41; a touch width/4 to the
				// right gives 0.275.
				joystick=(Input.GetTouch(i).position-center)*1.1f/width;
				joystick.x=Mathf.Clamp(joystick.x,-0.41f,0.41f);
				joystick.y=Mathf.Clamp(joystick.y,-0.41f,0.41f);
				touched=true;
				break;
			}
		}
		// With no touch, the value decays by 10% per frame.
		if (!touched) joystick*=0.9f;
		Vector3 nubPos=nub.localPosition;
		nubPos.x=0.91f*width*joystick.x;
		nub.localPosition=nubPos;
		nubPos=nub.localPosition;
		nubPos.y=0.91f*width*joystick.y;
		nub.localPosition=nubPos;
	}
	
	public virtual void Main() {}
}
