/*
 * Base component for any damageable object. Awake finds the scene's GameControl and Start ensures
 * a 3D AudioSource, so Hit and Explode, which play clips through XAudio, expect both to have run
 * first. Hit applies damage, updates the enemy health bar and the GameCam focus fields when the
 * player is involved, counts kills, and calls Explode once blood reaches zero. Explode marks the
 * object dead, plays sounds, spawns effects and schedules destruction. The empty virtual methods
 * are hooks for subclasses.
 */
using UnityEngine;
using System;

[Serializable]
public class Target : MonoBehaviour {
	public GameControl GCtrl;
	
	/// <summary>
	/// The code also checks 5, which swaps the live and dead objects and counts building kills, and
	/// -1, which calls InitBH on every hit and skips the health bar reset and delayed destroy.
	/// </summary>
	public int type; // 0,1,2,3 plane,ship,car,train
	
	public int fullblood=100;
	public int blood=100;
	/// <summary>
	/// A hit must be strictly stronger than this to do damage; with threshold 50, a 50 hit does
	/// nothing and a 51 hit takes all 51.
	/// </summary>
	public int threshold;
	
	public bool isDead;
	public bool isInvincible;
	public bool isTurret;
	
	public GameObject bigExp;
	public GameObject smoke;
	public Transform live; //用于受击失败效果的替换，可为空
	public Transform dead; //用于受击失败效果的替换，可为空
	
	public float deathCamZ=-50;
	
	public GameObject thisExplosion;

	/// <summary>
	/// Cycles through 0 to 5, one step per hit that gets past the dead and self checks.
	/// </summary>
	public int hitcount;
	
	//Audio
	public AudioClip X;
	public AudioClip H;
	public AudioClip B;
	public AudioSource XAudio;
	public AudioSource BAudio;
	
	public virtual void Awake() {
		GCtrl = (GameControl)FindObjectOfType(typeof(GameControl));
	}

	public virtual void Start() {
		if (XAudio == null) {
			XAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
			XAudio.rolloffMode=AudioRolloffMode.Linear;
			XAudio.maxDistance=1000;
			XAudio.loop=false;
			XAudio.playOnAwake=false;
			XAudio.volume=0.4f;
			
			XAudio.spatialBlend=1;
		}
		XAudio.clip=H;
	}
	
	public virtual void Explode() {
		blood=0;
		isDead=true;
		
		XAudio.clip=X;
		XAudio.volume=1;
		XAudio.maxDistance=1000;
		XAudio.Play();
		if (BAudio!=null) {
			BAudio.clip=B;
			BAudio.Play();
		}
		
		if (smoke!=null) {
			thisExplosion = Instantiate(smoke, transform.position, Quaternion.identity);
			thisExplosion.transform.parent=transform;
		}
		
		if (bigExp!=null) Instantiate(bigExp, transform.position, Quaternion.identity);
		
		// Cars get an upward velocity change of 8 and a spin about their forward axis, so the
		// wreck tumbles.
		if (type==2) {
			GetComponent<Collider>().material.dynamicFriction = 1;
			GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity + new Vector3(0,8,0);
			GetComponent<Rigidbody>().angularVelocity = GetComponent<Rigidbody>().angularVelocity + 2 * transform.forward;
		}
		else if (type==5) {
			if (live!=null) live.gameObject.SetActive(false);
			((Collider)transform.GetComponent(typeof(Collider))).enabled=false;
			if (dead!=null) dead.gameObject.SetActive(true);
		}
		
		// The health bar is zeroed here because it is only refilled in Hit when the player
		// strikes. The object is removed 20 seconds later.
		if (type!=-1) {
			Vector3 scale=GCtrl.ui_eblood.localScale;
			scale.x=0;
			GCtrl.ui_eblood.localScale=scale;
			Destroy(gameObject,20.0f);
		}
	}
	
	public virtual void Hit(int strength, Target host) {
		if (isDead) return;
		// Hits credited to this same target are ignored.
		if (host==this) return;
		
		if (!isInvincible && strength > threshold) blood-=strength;
		
		if (type==-1) GCtrl.InitBH(hitcount);
		
		// The player is the attacker, so the bar width becomes blood/fullblood; 40/100 gives 0.4.
		// With a camera count of 0, focus moves with CamSet off; a hit over 200 forces CamSet on;
		// otherwise focus only moves while the count is under 3.
		if (GCtrl.player==host) {
			HitByPlayer();
			Vector3 scale=GCtrl.ui_eblood.localScale;
			scale.x=1.0f*blood/fullblood;
			GCtrl.ui_eblood.localScale=scale;
			if (GCtrl.GameCam.TargetCamCount==0) {
				GCtrl.GameCam.CamSet=false;
				GCtrl.GameCam.bomb=transform;
			}
			else if (GCtrl.GameCam.TargetCamCount>0 && strength>200) {
				GCtrl.GameCam.CamSet=true;
				GCtrl.GameCam.bomb=transform;
			}
			else if (GCtrl.GameCam.TargetCamCount<3 && GCtrl.GameCam.bomb!=transform)
				GCtrl.GameCam.bomb=transform;
			
			// A kill holds the camera here with count 8, otherwise the count is 4.
			// GCtrl.planeKills counts even in replays; saved totals change only when isReplay is
			// 0.
			if (blood<=0) {
				GCtrl.GameCam.bomb=transform;
				GCtrl.GameCam.TargetCamCount = 8;
				if (type==0) GCtrl.planeKills+=1;
				if (GCtrl.isReplay==0)
				if (type==0) GameData.gameSave.planeKills+=1;
				else if (type==1) GameData.gameSave.shipKills+=1;
				else if (type==2) GameData.gameSave.carKills+=1;
				else if (type==5) GameData.gameSave.buildingKills+=1;
			}
			else GCtrl.GameCam.TargetCamCount=4;
		}
		else if (GCtrl.player==this && host!=null) {
			if (GCtrl.GameCam.TargetCamCount==0) {
				GCtrl.GameCam.CamSet=false;
				GCtrl.GameCam.bomb=host.transform;
			}
			else if (GCtrl.GameCam.TargetCamCount<2 && GCtrl.GameCam.bomb!=host.transform)
				GCtrl.GameCam.bomb=host.transform;
			GCtrl.GameCam.TargetCamCount=4;
		}
		else if (GCtrl.GameCam.CameraMode==0 && blood<=0) {
			GCtrl.GameCam.CamSet=false;
			GCtrl.GameCam.bomb=transform;
			GCtrl.GameCam.TargetCamCount=4;
		}
		
		hitcount++;
		if (hitcount>5) hitcount=0;
		
		// Death sounds come from Explode; strength 100 or more plays X at half volume, and weaker
		// hits play H.
		if (blood<=0) Explode();
		else if (strength>=100) {
			if (X!=null) {
				XAudio.clip=X;
				XAudio.volume=0.5f;
				XAudio.maxDistance=1000;
				XAudio.Play();
			}
		}
		else if (H!=null) {
			XAudio.clip=H;
			XAudio.volume=0.4f;
			XAudio.maxDistance=1000;
			XAudio.Play();
		}
	}
	
	public virtual void HitByPlayer() {}
	
	public virtual void Main() {}
	
	public virtual void InitSpec(float spec0 ,float spec1 ,float spec2 ,float spec3) {}
	public virtual void InitSpec() {}
	public virtual void SetGearUp() {}
	public virtual void SetGearDown() {}
	public virtual void InitSound() {}
	public virtual void Update() {}
	public virtual void UpdateShadow() {}
	public virtual void UpdateClearance() {}
	public virtual void Reborn() {}
	public virtual void FixedUpdate() {}
	public virtual void UpdateControl() {}
	public virtual void OnCollisionEnter(Collision collision) {}
	public virtual void OnCollisionStay(Collision collision) {}
	public virtual void OnCollisionExit(Collision collision) {}
	public virtual void OnTriggerEnter(Collider other) {}
	public virtual void OnTriggerExit(Collider other) {}
	public virtual void OnGUI() {}
	public virtual void PlayerControl() {}
	public virtual void SelectEnemy() {}
	public virtual void EndControl() {}
	public virtual void NeutralControl() {}
	public virtual void ReplayControl() {}
	public virtual void DeadControl() {}
	public virtual void WPControl() {}
	public virtual void ChaseControl() {}
	public virtual void GroundAttackControl() {}
	public virtual void BreakControl() {}
	public virtual void TakeoffControl() {}
	public virtual void BombingControl() {}
	public virtual void WingmanControl() {}
	public virtual void PatrolControl() {}
	public virtual void SaveReplay() {}
	public virtual void LoadReplay() {}
	public virtual void ReEnable() {}
}
