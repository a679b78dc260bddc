/*
 * Drives a turret from input on each physics step. On Windows it reads the axes; elsewhere it
 * reads device tilt. Either input is smoothed into joystick, which is added to the previous step's
 * local angles. Pitch and yaw are clamped, the rigidbody's angular velocity is set, and roll is
 * removed. The result is then stored for the next step.
 */
using System;
using UnityEngine;

[Serializable]
public class TurretTest : MonoBehaviour {
	/// <summary>
	/// x turns yaw (local Euler y) and y turns pitch (local Euler x).
	/// </summary>
	public Vector3 joystick = Vector3.zero;
	private Vector3 temp_acc = Vector3.zero;
	
	// rotation
	public float limitUp = 300;
	/// <summary>
	/// These are on Unity's 0–360 degree scale. Upward pitch lies in 270–360, so limitUp 300 allows
	/// 60° up and limitDown 60 allows 60° down.
	/// </summary>
	public float limitDown = 60;
	public float limitLeft = 10;
	public float limitRight = 170;
	public float turnRate = 1;
	
	/// <summary>
	/// Each step rebuilds the rotation from this value rather than from the current transform.
	/// </summary>
	public Vector3 lastEuler = Vector3.zero;
	public Airplane enemy;
	
	public virtual void Start () {
		lastEuler = transform.localEulerAngles;
	}
	
	public virtual void FixedUpdate () {
		var xTurn = new Vector3(0, joystick.x , 0);
		var yTurn = new Vector3(joystick.y, 0, 0);
		// mobile device don't have enough rudder, using tilt inetead of rudder
		if (Application.platform == RuntimePlatform.WindowsPlayer || Application.platform == RuntimePlatform.WindowsEditor) {
			temp_acc.x = 0.5f * Input.GetAxis("Horizontal");
			temp_acc.y = 0.5f * Input.GetAxis("Vertical");
			temp_acc.z = 0.25f * Input.GetAxis("Rudder");
			// Joystick moves 60% of the way toward the new input each step, so from 0 toward 0.5
			// it goes 0.3, 0.42, 0.468.
			joystick += 0.6f * (temp_acc - joystick);
		} else {
			temp_acc = Input.acceleration;
			// Pitch is half the difference between the y and z tilt components.
			temp_acc.y = 0.5f * (Input.acceleration.y - Input.acceleration.z);
			// A sign-preserving power of 1.4 softens small tilts, so 0.5 becomes about 0.38 and
			// -0.5 becomes about -0.38.
			if (temp_acc.x > 0)
				temp_acc.x = Mathf.Pow(temp_acc.x, 1.4f);
			else
				temp_acc.x = -Mathf.Pow(-temp_acc.x, 1.4f);
			
			if (temp_acc.y > 0)
				temp_acc.y = Mathf.Pow(temp_acc.y, 1.4f);
			else
				temp_acc.y = -Mathf.Pow(-temp_acc.y, 1.4f);
			temp_acc *= 1.8f;
			
			joystick += 0.6f * (temp_acc - joystick);
			joystick.z = 0.5f * joystick.x;
		}
		
		// New method
		transform.localEulerAngles = lastEuler + 1.911f * turnRate * new Vector3(joystick.y, joystick.x, 0);
		// Only angles between 270 and limitUp are pushed back to limitUp, and the pitch turn is
		// then zeroed.
		if (transform.localEulerAngles.x > 270) {
			if (transform.localEulerAngles.x < limitUp) {
				var angles = transform.localEulerAngles;
				angles.x = limitUp;
				transform.localEulerAngles = angles;
				yTurn = Vector3.zero;
			}
		} else {
			if (transform.localEulerAngles.x < 90) {
				if (transform.localEulerAngles.x > limitDown) {
					var angles = transform.localEulerAngles;
					angles.x = limitDown;
					transform.localEulerAngles = angles;
					yTurn = Vector3.zero;
				}
			}
		}

		// Yaw must stay within limitLeft..limitRight, which does not wrap through 0.
		if (transform.localEulerAngles.y < limitLeft) {
			var angles = transform.localEulerAngles;
			angles.y = limitLeft;
			transform.localEulerAngles = angles;
			xTurn = Vector3.zero;
		} else {
			if (transform.localEulerAngles.y > limitRight) {
				var angles = transform.localEulerAngles;
				angles.y = limitRight;
				transform.localEulerAngles = angles;
				xTurn = Vector3.zero;
			}
		}
		
		// Yaw turns about the parent's up axis and pitch about the turret's own right axis. The
		// velocity is replaced, not added to.
		GetComponent<Rigidbody>().angularVelocity = turnRate * ((transform.parent ? transform.parent.TransformDirection(xTurn) : xTurn) + transform.TransformDirection(yTurn));
		// Rebuilding the rotation from forward and an up vector removes any roll the turn
		// introduced.
		if (transform.parent)
			transform.rotation = Quaternion.LookRotation(transform.forward, transform.parent.up);
		else
			transform.rotation = Quaternion.LookRotation(transform.forward, Vector3.up);
		lastEuler = transform.localEulerAngles;
	}
	
	/// <summary>
	/// A torque-based variant that smooths input by 30% per step and damps yaw. It snaps pitch to
	/// 300 when it climbs past that value.
	/// </summary>
	public virtual void FixedUpdate_BAK () {
		// mobile device don't have enough rudder, using tilt inetead of rudder
		temp_acc.x = 0.5f * Input.GetAxis("Horizontal");
		temp_acc.y = 0.5f * Input.GetAxis("Vertical");
		temp_acc.z = 0.25f * Input.GetAxis("Rudder");
		joystick += 0.3f * (temp_acc - joystick);
		
		transform.rotation = Quaternion.LookRotation(transform.forward, Vector3.up);
		
		Vector3 AngV = 0.3f * new Vector3(joystick.y,0,0);
		GetComponent<Rigidbody>().AddRelativeTorque(AngV * GetComponent<Rigidbody>().mass);
		AngV = 0.3f * new Vector3(0 , joystick.x , 0);
		AngV -= 0.1f * GetComponent<Rigidbody>().angularVelocity;
		
		if (transform.rotation.eulerAngles.x > 270) {
			if (transform.rotation.eulerAngles.x < 300) {
				var rotation = transform.rotation;
				var euler = rotation.eulerAngles;
				euler.x = 300;
				rotation.eulerAngles = euler;
				transform.rotation = rotation;
				GetComponent<Rigidbody>().angularVelocity = Vector3.zero; // reset it
				AngV = Vector3.zero;
			}
		}
		
		GetComponent<Rigidbody>().AddTorque(AngV * GetComponent<Rigidbody>().mass);
	}
	
	public virtual void OnGUI() {
		GUILayout.Label("EulerAngles: " + transform.localEulerAngles);
	}
}
