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
	private Vector3[] v;
	private Vector2 center;
	private float width;
	
	public virtual void Start() {
		rt=GetComponent<RectTransform>();
		v=new Vector3[4];
		rt.GetWorldCorners(v);
		rect=new Rect(v[0].x-60, v[0].y-60, v[2].x-v[0].x+120, v[2].y-v[0].y+120);
		width=v[2].x-v[0].x;
		center=new Vector2(v[0].x+0.5f*width, v[0].y+0.5f*width);
	}

	public virtual void Update() {
		bool i_plus=false;
		for (i=0;i<Input.touchCount;i++) {
			if (rect.Contains(Input.GetTouch(i).position)) {
				joystick=(Input.GetTouch(i).position-center)*1.1f/width;
				joystick.x=Mathf.Clamp(joystick.x,-0.41f,0.41f);
				joystick.y=Mathf.Clamp(joystick.y,-0.41f,0.41f);
				i_plus=true;
				break;
			}
		}
		if (!i_plus) joystick*=0.9f;
		Vector3 nubPos=nub.localPosition;
		nubPos.x=0.91f*width*joystick.x;
		nub.localPosition=nubPos;
		nubPos=nub.localPosition;
		nubPos.y=0.91f*width*joystick.y;
		nub.localPosition=nubPos;
	}
	
	public virtual void Main() {}
}
