using UnityEngine;

public 
class Rotate : MonoBehaviour {
	public Vector3 Axis = Vector3.up;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Spins at 1500 degrees per second, opposite to Axis because of the minus sign.
		transform.Rotate(-1500f*Time.deltaTime*Axis);
	}
}
