/*
 * Turns every child to face opposite the camera's forward each physics step, and also each frame
 * while GameCam.CamChange is set.
 */
using UnityEngine;
using System;

[Serializable]
public class Trees : MonoBehaviour {
	public Transform[] trees;
	
	public CameraControl GameCam;
	
	private int i;
	private Quaternion toQ;
	
	public virtual void Start() {
		GameCam=(CameraControl)FindObjectOfType(typeof(CameraControl));
		trees=new Transform[transform.childCount];
		for (i=0;i<transform.childCount;i++) trees[i]=transform.GetChild(i);
	}
	
	public virtual void Update() {
		if (GameCam.CamChange) {
			toQ = Quaternion.LookRotation(-GameCam.transform.forward, Vector3.up);
			for (i=0;i<trees.Length;i++) trees[i].rotation=toQ;
		}
	}
	
	public virtual void FixedUpdate() {
		toQ = Quaternion.LookRotation(-GameCam.transform.forward, Vector3.up);
		for (i=0;i<trees.Length;i++) trees[i].rotation=toQ;
	}
	
	public virtual void Main() {}
}
