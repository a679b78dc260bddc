/*
 * Sets the cloud material's tint alpha from the vertical gap between camera and plane: 0.0006 per
 * unit, clamped to 0.1–0.35, minus 0.1.
 */
using UnityEngine;

[System.Serializable]
public class CloudPlane : MonoBehaviour {
	public Transform target;
	public Material cloudMat;
	public Color cloudColor;
	float cloudStrenth;

	public virtual void Start () {
		target = ((Camera) FindObjectOfType(typeof(Camera))).transform;
	}

	public virtual void Update () {
		// A 300-unit gap gives 0.18 and alpha 0.08; under about 167 units alpha is 0, past about
		// 583 it is 0.25.
		cloudStrenth = Mathf.Abs(target.position.y - transform.position.y)*0.0006f;
		cloudStrenth = Mathf.Clamp(cloudStrenth, 0.1f, 0.35f) - 0.1f;
		cloudColor.a = cloudStrenth;
		cloudMat.SetColor("_TintColor",cloudColor);
	}
}
