/*
 * Spins the rigidbody about its own up axis on every physics step. The spin strength comes from
 * the sibling Airplane's agilAdjust, and Start raises that plane's gear.
 */
using System;
using UnityEngine;

[Serializable]
public class AgilTest : MonoBehaviour {
	public Vector3 addTorq = Vector3.zero;
	public Vector3 angV;
	public float angVMag;
	public float agilAdjust = 1;
	
	public virtual void Start () {
		agilAdjust = GetComponent<Airplane>().agilAdjust;
		GetComponent<Airplane>().SetGearUp();
	}
	
	public virtual void FixedUpdate () {
		angV = GetComponent<Rigidbody>().angularVelocity;
		angVMag = angV.magnitude;
		addTorq = agilAdjust * 10 * transform.up;
		// The added torque reaches zero when angV equals (10·agilAdjust/3)·up, which is about 3.33
		// rad/s for agilAdjust 1.
		addTorq -= 3 * angV;
		GetComponent<Rigidbody>().AddTorque(addTorq * GetComponent<Rigidbody>().mass);
	}
}
