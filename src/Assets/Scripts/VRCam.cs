/*
 * Enables the gyroscope at about 75 Hz and sets the local rotation from its attitude each frame.
 */
using UnityEngine;
using System;

[Serializable]
public class VRCam : MonoBehaviour {
	public virtual void Awake () {
		Input.gyro.enabled = true;
		Input.gyro.updateInterval = 0.0133f;
	}
	
	public virtual void Update () {
		transform.localRotation = GyroToUnity(Input.gyro.attitude);
	}
	
	/// <summary>
	/// Swaps the y and z components and negates w.
	/// </summary>
	private static Quaternion GyroToUnity(Quaternion q) {
		return new Quaternion(q.x, q.z, q.y, -q.w);
	}
	
	public virtual void OnGUI() {
	}
}
