/*
 * Runs the Airplane physics step after the base UpdateControl. It covers death, gear changes,
 * local-frame aerodynamic force and torque, the arrester hook, gunfire, secondary weapons, trail
 * alpha and engine pitch. gearState cycles 2 (down), -1 (Takeoff playing), 1 (up), -2 (Land
 * playing), then back to 2. Each end state swaps the active collider and centre of mass. gearMove
 * and bombdrop are acted on and cleared within the same step.
 */
using System;
using UnityEngine;

[Serializable]
public class Xwing : Airplane {
	public int gun_i;
	
	public Xwing () {}
	
	public override void FixedUpdate () {
		// When isMenu is true, nothing below runs, not even UpdateControl.
		if (isMenu == true)
			return;
			
		// parent update control
		UpdateControl();
		
		// here some AI or dead
		if (isDead == true) {
			// Destroy takes effect after this frame, so the rest of this step still runs.
			if (transform.position.y < -5 && isAI == true)
				Destroy(gameObject);
			if (transform.position.y < 0) {
				joystick = Vector3.zero;
				throttle = 0;
				GetComponent<Rigidbody>().drag = 10;
				GetComponent<Rigidbody>().angularDrag = 0.5f;
			} else {
				joystick = new Vector3 (0, 0, 0);
				throttle = 0;
			}
		}
		
		// if gear state coming in
		if (gearMove == true) {
			if (gearState == 2) { // set gear to move up
				anim.Play("Takeoff");
				gearState = -1;
				// collisions[0] serves while the gear is away; collisions[1] is enabled only once
				// the gear is fully down.
				collisions[0].enabled = true;
				collisions[1].enabled = false;
				// center of mass of landing gear is different to flying
				GetComponent<Rigidbody>().centerOfMass = CoM;
			} else if(gearState == 1) { // set gear to move down
				anim.Play("Land");
				gearState = -2;
			}
			gearMove = false;
		}
		
		// bulletCount cycles 0, 1, 2, so a shot is fired at most every third step.
		bulletCount++;
		if (bulletCount > 2)
			bulletCount = 0;
			
		// physics data to simulate force and torque
		// PHASE 1: force
		// convert global velocity to local frame of airplane
		// inverse method is to attach an extra vector, (0,0,speed) to get velocity
		// can also use GetPointVelocity or GetRelativePointVelocity
		relativeSpeed = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);
		// 1.94 converts m/s to knots, so 100 m/s gives 194 knots.
		knots = (int)(1.94f * relativeSpeed.z);
		feet = (int)(transform.position.y * 3.28f);
		
		// For positive aeroF_1, this ramps from 0 at forward speed aeroF_2 up to 1 at aeroF_2 +
		// 1/aeroF_1.
		aeroFactor = Mathf.Clamp01(aeroF_1 * (relativeSpeed.z - aeroF_2));
		
		joystick.x = Mathf.Clamp(joystick.x, -0.5f, 0.5f);
		joystick.y = Mathf.Clamp(joystick.y, -0.5f, 0.5f);
		// Drag opposes local velocity on every axis.
		addForce = -aeroF_3 * aeroFactor * relativeSpeed;
				
		if (gearState == 2) {
			addForce.z += joystick.y;
			GetComponent<Rigidbody>().AddForce( Vector3.up * (aeroPower * throttle - 0.05f * GetComponent<Rigidbody>().velocity.y), ForceMode.Acceleration );
		} else {
			// With the gear up, this assignment replaces the forward drag with thrust.
			addForce.z = 2 * aeroPower * throttle;
			addForce.y += aeroFactor * aeroNoFlap;
		}
		
		if (grounded == true && gearState == 2) {
			// On the ground, sideways slip is cancelled. At zero throttle a small brake acts, and
			// below 0.5 m/s it cancels the remaining speed.
			addForce.x = -0.9f*relativeSpeed.x;
			if (throttle == 0) {
				addForce.z = -0.05f;
				if (Mathf.Abs(relativeSpeed.z) < 0.5f)
					addForce.z = -1*relativeSpeed.z;
			}
		}
		
		// PHASE 2: torque
		if (isDead == false) {
			// cross_ff is zero when the nose is level, and cross_rr is zero when the wings are
			// level. They feed the self-levelling torques, and both vanish with the nose vertical.
			cross_fu = Vector3.Cross(Vector3.up, transform.forward);
			cross_ur = Vector3.Cross(cross_fu, Vector3.up);
			cross_ff = Vector3.Cross(transform.forward, cross_ur);
			cross_rr = Vector3.Cross(transform.right, cross_fu);
			if (gearState == 2) {
				// With the gear down, pitch is halved and reversed, and yaw acts about world up at
				// four times strength.
				addTorq  = -0.5f * aeroPitch * (joystick.y * transform.right);
				addTorq +=  1 * aeroRow * (-joystick.x * transform.forward);
				addTorq +=  4 * aeroYaw *	(joystick.x * Vector3.up);
				addTorq +=  2 * (aeroLevelP * cross_ff + aeroLevelR * cross_rr);
			} else {
				addTorq  = 		 aeroPitch * (joystick.y * transform.right);
				addTorq +=		 aeroRow * (-joystick.x * transform.forward);
				addTorq +=		 aeroYaw * 		(joystick.x * transform.up);
				addTorq +=		 2 * (aeroLevelP * cross_ff + aeroLevelR * cross_rr);
			}
		} else {
			gunOn = false;
			// A dead plane gets a nose-down torque plus a roll.
			addTorq = aeroDead * Vector3.Cross(-transform.forward, Vector3.up);
			addTorq -= 5*aeroDead*transform.forward;
		}
			
		addTorq -= aeroDrag * GetComponent<Rigidbody>().angularVelocity;
		
		// With the gear up, torque fades with aeroFactor. On the ground with the gear down, it is
		// cut to a tenth.
		if (gearState != 2)
			addTorq *= aeroFactor;
		else if (grounded == true) {
			addTorq *= 0.1f;
		}
		
		// Torque from forward × velocity turns the nose toward the direction of travel.
		addTorq += 0.006f*Vector3.Cross(transform.forward, GetComponent<Rigidbody>().velocity);
		if (grounded == true) {
			// Ground steering grows with forward speed up to 10 m/s, so a stopped plane cannot
			// turn.
			addTorq += 0.1f * Mathf.Clamp(relativeSpeed.z, 0, 10) * joystick.x * Vector3.up;
			addTorq -= 1f * GetComponent<Rigidbody>().angularVelocity;
		}
		

		GetComponent<Rigidbody>().AddRelativeForce(addForce , ForceMode.Acceleration );
		// Force uses Acceleration mode, which ignores mass, so only the torque is scaled by mass.
		GetComponent<Rigidbody>().AddTorque( addTorq * aeroMult * GetComponent<Rigidbody>().mass);
			
		if (isHooked == true) {
			// The hook pulls toward hookPos while forward speed is between 0.5 and 50. At or
			// outside either bound, it releases.
			if (!(Mathf.Abs(relativeSpeed.z) <= 0.5f) && !(Mathf.Abs(relativeSpeed.z) >= 50))
				GetComponent<Rigidbody>().AddForceAtPosition( (hookPos - Hook.position) * 0.02f, Hook.position, ForceMode.Acceleration );
			else
				isHooked = false;
		}
		
		// The dead branch reacts from the next step.
		if (transform.position.y < 0)
			isDead = true;
			
		// A player's plane finishes a gear change only after its animation stops. An AI plane
		// finishes it in the same step.
		if (isAI == false) {
			if (anim.isPlaying == false && gearState == -1) {
				gearState = 1;
			} else if(anim.isPlaying == false && gearState == -2) {
				gearState = 2;
				collisions[0].enabled = false;
				collisions[1].enabled = true;
				// center of mass of landing gear is different to flying
				GetComponent<Rigidbody>().centerOfMass = CoMLand;
			}
		} else {
			if (gearState == -1)
				gearState = 1;
			else if (gearState == -2) {
				gearState = 2;
				collisions[0].enabled = false;
				collisions[1].enabled = true;
				// center of mass of landing gear is different to flying
				GetComponent<Rigidbody>().centerOfMass = CoMLand;
			}
		}
		
		// Resetting bulletCount makes the first shot fire in this same step.
		if (gunOn == true && gunOnLast == false) {
			bulletCount = 0;
			GAudio.Play();
		}
		if (gunOn == false && gunOnLast == true) {
			GAudio.Stop();
		}
		gunOnLast = gunOn;
		
		// Shots cycle through the Gun muzzles in order.
		if (gunOn == true && bulletCount == 0) {
		   iBullet = Instantiate(bullet, Gun[gun_i].position, transform.rotation);
		   iBullet.strength = bStrength;
			iBullet.self = this;
			gun_i++;
			if (gun_i == Gun.Length)
				gun_i = 0;
		}
		
		if (bombdrop == true) {
			GameObject launched;
			// 0 is a bomb, 1 a rocket and 2 a torpedo, and each inherits the plane's velocity.
			// Other values launch nothing but still clear bombdrop.
			if (sec_weapon == 0) {
				launched = Instantiate(bomb, transform.position + BombRack.y * transform.up + BombRack.z * transform.forward, transform.rotation);
				launched.GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity;
				launched.GetComponent<Bomb>().self = this;
			} else if (sec_weapon == 1) {
				// Flipping the sign alternates the rocket between the left and right sides.
				RocketRack.x *= -1;
				launched = Instantiate(rocket, transform.position + RocketRack.x * transform.right + RocketRack.y * transform.up , transform.rotation);
				launched.GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity - Vector3.up;
				launched.GetComponent<Rocket>().self = this;
			} else if (sec_weapon == 2) {
				launched = Instantiate(torpedo, transform.position + BombRack.y * transform.up + BombRack.z * transform.forward, transform.rotation);
				launched.GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity;
				launched.GetComponent<Torpedo>().self = this;
			}
			bombdrop = false;
		}
		
		if (trailMat != null) {
			if (isDead == true)
				trailStrenth = 0;
			else
				trailStrenth = Mathf.Clamp01(GetComponent<Rigidbody>().angularVelocity.magnitude * relativeSpeed.z/70 - 0.7f);
			var trailColor = trailMat.color;
			 trailColor.a = trailStrenth;
			 trailMat.color = trailColor;
		}
		// Pitch rises by 0.5 per unit of throttle, starting from 0.75.
		EAudio.pitch = 0.75f + 0.5f * throttle;
	}
}
