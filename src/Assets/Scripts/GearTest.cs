using System;
using UnityEngine;

[Serializable]
public class GearTest : MonoBehaviour {
	public Airplane plane;
	public Transform[] wheel; // transform of the tire mesh
	public WheelCollider[] wCollider; // the wheel collider itself
	public float[] susPosition;
	public Vector3 wPos; // used to fetch world position and rotation of the tire mesh
	public Quaternion wQuat;
	// smoke
	public bool grounded;
	public GameObject tireSmoke;
	
	// Start is called once before the first execution of Update after the MonoBehaviour is created
	public virtual void Start () {
		int i = 0;
		for (i = 0; i < wCollider.Length; i++)
			wCollider[i].motorTorque = 1;
	}
	
	// Update is called once per frame
	public virtual void Update () {
		int i;
		GameObject tSmoke;
		
		if (plane.gearState == 2) {
			// move gear down
			for (i = 0; i < wCollider.Length; i++) {
					// get the position and rotation of of the wheel mesh
					wCollider[i].GetWorldPose( out wPos, out wQuat );
					
					// set the ground synced position based. info from the world position.
					// this could be used for other calculations like footstep sounds, skidding effects and so on, accessible via script
					// to get the suspension distance, it can either be taken from the WheelHit struct or in s simpler version as done below
					susPosition[i] = -wCollider[i].suspensionDistance - wCollider[i].transform.InverseTransformPoint(wPos).y;
					
					// apply the transform in local space..
					var wheelPos = wheel[i].localPosition;
					// The offset goes into local x, so the mesh's local x axis serves as its
					// suspension axis.
					wheelPos.x = susPosition[i];
					wheel[i].localPosition = wheelPos;
			}
		} else {
			// move gear up
			for (i = 0; i < wCollider.Length; i++) {
					susPosition[i] = 0;
					var wheelPos = wheel[i].localPosition;
					wheelPos.x = susPosition[i];
					wheel[i].localPosition = wheelPos;
			}
		}

			
		// The two thresholds form a band. A sum between -0.1 and -0.0001 keeps the previous
		// grounded value, so small bounces do not spawn repeated smoke.
		if (susPosition[0] + susPosition[1] < -0.1f) { // suspension is compressing
			if (grounded == false) { // initial smoke
				if (tireSmoke != null) {
					tSmoke = Instantiate(tireSmoke,
						transform.position + plane.tireOffset[1] * transform.up + plane.tireOffset[2] * transform.forward, transform.rotation);
					// Parenting makes the smoke move with the gear.
					tSmoke.transform.parent = transform;
				}
			}
			grounded = true;
		} else if (susPosition[0] + susPosition[1] > -0.0001f) {
			grounded = false;
		}
	}
	
	// FixedUpdate is called by clock rate
	public virtual void FixedUpdate () {
		int i;
		// Layer 2 is Unity's built-in Ignore Raycast layer. Only colliders already on layer 2 or
		// 10 are switched, and colliders on any other layer keep theirs.
		if (plane.gearState == 2) {
			// wheel collider layer
			for (i = 0; i < wCollider.Length; i++)
					if (wCollider[i].gameObject.layer == 2)
						wCollider[i].gameObject.layer = 10;
		} else {
			for (i = 0; i < wCollider.Length; i++)
					if (wCollider[i].gameObject.layer == 10)
						wCollider[i].gameObject.layer = 2; // ignore raycast
		}
	}
}
