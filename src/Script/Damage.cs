/*
 * Tracks an object's health and drives its damage and death effects. Awake finds the GameControl
 * and Start adds an AudioSource, so both must have run before Hit or Explode is called. Hit lowers
 * blood and updates the UI. A player plane reports its hit count to GCtrl.InitBH. Enemies and
 * objects with no Airplane scale the enemy health bar and point the camera at this object. Hit
 * then plays the hit sound or calls Explode once blood reaches zero or below. Explode zeroes the
 * health, plays the explosion clip, spawns effects and applies type-specific death handling.
 */
using UnityEngine;

//傷害系統
[System.Serializable]
public class Damage : MonoBehaviour
{
	//GameControl object
	public GameControl GCtrl;
	
	//Airplane control
	public Airplane ACtrl;

	//血量型態
	public int type = 0;

	//總血量
	public int fullblood = 100;

	//血量
	public int blood = 100;

	//血條
	public float bar = 1.0f;
	
	//是否死亡
	public bool isDead = false;
	public bool isInvincible = false;
	
	//死亡爆炸
	public GameObject bigExp;
	
	//死亡冒煙
	public GameObject smoke;
	
	//存活模型
	public MeshRenderer live;
	
	//死亡模型
	public MeshRenderer dead;
	
	//存放實體爆炸物件
	private GameObject thisExplosion;
	
	//被撞到的次數紀錄
	public int hitcount = 0;
	
	//爆炸音效
	public AudioClip E;
	
	//被擊中音效
	public AudioClip H;
	
	private AudioSource EAudio;
	
	
	public void Awake () {
		GCtrl = (GameControl) FindObjectOfType(typeof(GameControl));
	}


	// Use this for initialization
	void Start () {
	
		ACtrl = (Airplane) transform.GetComponent(typeof(Airplane));
		// The clip starts as the hit sound H; Explode swaps it to E, and Hit returns early once
		// isDead is set.
		EAudio = (AudioSource) gameObject.AddComponent(typeof(AudioSource));
		EAudio.rolloffMode = AudioRolloffMode.Linear;
		EAudio.maxDistance = 1000;
		EAudio.loop = false;
		EAudio.playOnAwake = false;
		EAudio.clip = H;
		EAudio.volume = 0.4f;
		EAudio.spatialBlend = 1;
	}	

	void FixedUpdate()
	{
		//算血條
		bar = 1.0f*blood/fullblood;
	}
	
	
	// Explosion effect
	public void Explode () {
		blood = 0;
		isDead = true;
		if(ACtrl!=null)
		{
			if(ACtrl.isAI==true)
			{
				Vector3 scale = GCtrl.ui_eblood.localScale;
				scale.x = 0;
				GCtrl.ui_eblood.localScale = scale;
				// Only AI planes are removed, 20 seconds after death; a player plane stays.
				Destroy(this.gameObject,20);
			}
		}
		else
		{			
			// Objects without an Airplane are treated like enemies for the health bar.
			Vector3 scale = GCtrl.ui_eblood.localScale;
			scale.x = 0;
			GCtrl.ui_eblood.localScale = scale;
		}
		
		EAudio.clip = E;
		EAudio.volume = 1;
		EAudio.Play();
		
		if(smoke != null)
		{
			// Parenting keeps the smoke on the wreck as it moves.
			thisExplosion = Instantiate(smoke, transform.position, Quaternion.identity);
			thisExplosion.transform.parent = transform;
		}
		if(bigExp != null)
			Instantiate(bigExp, transform.position, Quaternion.identity);	
			
		
		//角色死亡
		if(type==2)
		{
			
			// Type 2 gets an upward kick of 8 and a spin about its forward axis.
			GetComponent<Collider>().material.dynamicFriction=1;
			GetComponent<Rigidbody>().velocity = GetComponent<Rigidbody>().velocity + new Vector3(0, 8, 0);
			GetComponent<Rigidbody>().angularVelocity = GetComponent<Rigidbody>().angularVelocity + 2 * transform.forward;
		}
		//海上物件死亡
		if(type==5 && dead != null)
		{
			// Type 5 swaps to the wreck model; live must also be assigned.
			live.enabled = false;
			dead.enabled = true;
			((MeshCollider) transform.GetComponent(typeof(MeshCollider))).enabled = false;
		}
	}
	
	
	public void Hit (int strength) {
		if(isDead) return;
		if(isInvincible)return;
		// Blood can go negative: 100 minus 30 leaves 70, a bar scale of 0.7.
		blood -= strength;
		if(ACtrl!=null)
		{
			if(ACtrl.isAI==false)
			    GCtrl.InitBH(hitcount);
			else
			{
				Vector3 scale = GCtrl.ui_eblood.localScale;
				scale.x = 1.0f*blood/fullblood;
				GCtrl.ui_eblood.localScale = scale;
				GCtrl.GameCam.bomb = transform;
			}
		}
		else
		{
			Vector3 scale = GCtrl.ui_eblood.localScale;
			scale.x = 1.0f*blood/fullblood;
			GCtrl.ui_eblood.localScale = scale;
			GCtrl.GameCam.bomb = transform;
		}
		
		// InitBH receives the count before this increment; it cycles 0 to 5, and 6 resets to 0.
		hitcount+=1;
		if(hitcount>5)
			hitcount = 0;
		//Destory
		if (blood <= 0)
			Explode();
		else
			EAudio.Play();
	}


	// Main method.
	public void Main () {

	}
}
