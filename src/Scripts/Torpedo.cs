/*
 * Projectile that hits Targets and detonates. Start aims the game camera at it when the player
 * fired it. On first entering water, it is snapped to height 0, loses vertical speed, gains drag
 * and shows its shadow; after that, FixedUpdate keeps it level at the surface. It removes itself
 * after 900 physics steps.
 */
using UnityEngine;
using System;

[Serializable]
public class Torpedo : MonoBehaviour {
	public int strength= 500;
	
	public GameObject explosion;
	private GameObject thisExplosion;
	public GameObject splash;
	
	public Vector3 wpv=Vector3.zero;
	public Target damage;
	public bool inWater;
	
	public Vector3 addForce=Vector3.zero;
	
	private int timecount;
	
	public Transform shadow;
	private Vector3 levelTorq=Vector3.zero;
	
	/// <summary>
	/// The firing Target; it must be set before Start, which reads its GCtrl.
	/// </summary>
	public Target self;
	
	public virtual void Start() {
		if (self==self.GCtrl.player) {
			self.GCtrl.GameCam.bomb=transform;
			self.GCtrl.GameCam.CamSet=false;
			self.GCtrl.GameCam.TargetCamCount=8;
		}
	}
	
	public virtual void Update() {
	}
	
	public virtual void FixedUpdate() {
		timecount++;
		if (timecount>900) Destroy(gameObject);
		
		if (inWater) {
			addForce.y=-0.1f*transform.position.y;
			levelTorq=Vector3.Cross(transform.up, Vector3.up);
			GetComponent<Rigidbody>().AddRelativeForce(addForce, ForceMode.VelocityChange);
			GetComponent<Rigidbody>().AddTorque(levelTorq * GetComponent<Rigidbody>().mass);
			shadow.position=transform.position;
			
			Vector3 shadowPos=shadow.position;
			shadowPos.y=0;
			shadow.position=shadowPos;
			shadow.rotation=Quaternion.LookRotation(transform.forward,Vector3.up);
		}
	}
	
	public virtual void OnTriggerEnter(Collider other) {
		if (other.tag=="water") {
			if (!inWater)  {
				inWater=true;
				Vector3 pos=transform.position;
				pos.y=0;
				transform.position=pos;
				Vector3 velocity=GetComponent<Rigidbody>().velocity;
				velocity.y=0;
				GetComponent<Rigidbody>().velocity=velocity;
				GetComponent<Rigidbody>().drag=2;
				GetComponent<Rigidbody>().angularDrag=2;
				((MeshRenderer)shadow.GetComponent(typeof(MeshRenderer))).enabled=true;
				Vector3 shadowPos=shadow.position;
				shadowPos.y=0;
				shadow.position=shadowPos;
				if (splash!=null) {
					wpv=transform.position;
					wpv.y=0;
					Instantiate(splash, wpv, Quaternion.identity);
				}
			}
		}
		else {
			// Damage goes to a Target on the collider or on its direct parent. Touching the firing
			// Target returns with no explosion, while any other non-water contact explodes.
			damage=(Target)other.GetComponent(typeof(Target));
			if (damage==null && other.transform.parent!=null) damage=(Target)other.transform.parent.GetComponent(typeof(Target));
			if (damage!=null) {
				if (damage==self) return;
				damage.Hit(strength, self);
			}

			thisExplosion = Instantiate(explosion, transform.position, Quaternion.identity);
			// The explosion effect is removed after 2 seconds.
			Destroy(thisExplosion,2.0f);
			Destroy(gameObject);
		}
	}
	
	public virtual void Main() {}
}
