/*
 * Every frame turns each direct child to face against the camera's forward, keeping it square to
 * the view.
 */
using UnityEngine;

[System.Serializable]
public class Cloud : MonoBehaviour {
	public Transform cloud;
	public Transform GameCam;
	int i;
	Quaternion toQ;

	public virtual void Start () {
		// Uses the first Camera found at Start.
		GameCam = ((Camera) FindObjectOfType(typeof(Camera))).transform;
	}

	public virtual void Update () {
		toQ = Quaternion.LookRotation(-GameCam.forward, Vector3.up);
		for ( i = 0; i < transform.childCount; i ++ ) { // Child
			cloud = transform.GetChild(i);
			cloud.rotation = toQ;
		}
	}
}
