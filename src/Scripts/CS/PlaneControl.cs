/*
 * Serializable plain data holder for throttle, stick, gear, gun, bomb and secondary-weapon inputs.
 */
using UnityEngine;

[System.Serializable]
public class PlaneControl
{
	public float throttle = 0;
	public Vector3 joystick = Vector3.zero;
	public bool gearMove = false;
	public bool gunOn = false;
	public bool bombdrop = false;
	public int sec_weapon = 0;

}//class
