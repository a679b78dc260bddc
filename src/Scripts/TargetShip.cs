/*
 * Ship target built on Target. Start sets a launch velocity, per-object fade materials, an
 * optional cannon sound, and which of three mesh colliders are active. While alive, FixedUpdate
 * fires cannons in turn after a Perlin-driven countdown; if the ship is not kinematic, it also
 * cancels sideways drift, pulls the ship toward height 0, rights the hull and steers toward
 * vertices of AI_mesh used as waypoints. After death the ship sinks, rolls and fades. Update
 * scrolls the first fade material and pins the shadow to the y=0 plane.
 */
using UnityEngine;
using System;

[Serializable]
public class TargetShip : Target {
	
	public bool isKinematic;
	
	public MeshCollider[] collisions;
	
	public Vector3 relativeSpeed=Vector3.zero;
	
	public Vector3 addForce=Vector3.zero;
	public Vector3 addTorq=Vector3.zero;
	private Vector3 levelTorq=Vector3.zero;
	
	public Vector3 deadTorq=new Vector3(-10,0,0.3f);
	
	public Transform shadow;
	public Transform[] canons;
	public GameObject canonExp;
	
	private int canonI;
	private int randCount;
	
	public AudioClip C;
	private AudioSource CAudio;
	
	public Material[] fadeMats;
	public Transform[] fadeObjects;
	public float alpha=1;
	
	public float scrollSpeedV=0.25f;
	
	private int AI_count;
	private Vector3 wpv;
	public Mesh AI_mesh;
	public int AI_index;
	
	private float offsetV;
	private int i;
	
	public override void Start() {
		if (AI_mesh!=null) AI_count=AI_mesh.vertexCount;
		// Initial speed is 40 times addForce.z along forward; 0.5 gives 20.
		GetComponent<Rigidbody>().velocity = 40*addForce.z*transform.forward;
		// The first cannon delay is roughly 5 to 60 physics steps, from Perlin noise at the
		// current fixed time.
		randCount=(int)(Mathf.PerlinNoise(Time.fixedTime,0)*55+5);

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
		if (C!=null) {
			CAudio = (AudioSource)gameObject.AddComponent(typeof(AudioSource));
			CAudio.rolloffMode=AudioRolloffMode.Linear;
			CAudio.maxDistance=4000;
			CAudio.loop=false;
			CAudio.playOnAwake=false;
			CAudio.clip=C;
			CAudio.volume=0.4f;
			CAudio.spatialBlend=1;
		}
		
		// Each renderer gets its own material copy, so changing alpha here leaves the shared
		// material on other objects alone.
		if (fadeObjects.Length>0) {
			fadeMats=new Material[fadeObjects.Length];
			for (i=0;i<fadeObjects.Length;i++) {
				fadeMats[i]=new Material(fadeObjects[i].GetComponent<Renderer>().material);
				fadeObjects[i].GetComponent<Renderer>().material=fadeMats[i];
			}
		}
		
		// Kinematic ships use collider 0 and non-convex colliders 1 and 2; a non-kinematic
		// Rigidbody needs convex mesh colliders, so the physics setup flips them.
		if (isKinematic) {
			GetComponent<Rigidbody>().isKinematic=true;
			if (collisions.Length==3){
				collisions[0].enabled=true;
				collisions[1].convex=false;
				collisions[2].convex=false;
			}
		}
		else {
			GetComponent<Rigidbody>().isKinematic=false;
			if (collisions.Length==3){
				collisions[0].enabled=false;
				collisions[1].convex=true;
				collisions[2].convex=true;
			}
		}
	}
	
	public virtual void Update() {
		if (!isDead) {
			offsetV+=scrollSpeedV*Time.deltaTime;
			// Keeps the offset between 0 and 1.
			if (offsetV>1) offsetV-=1;
			if (fadeMats.Length>0) fadeMats[0].mainTextureOffset=new Vector2(0, offsetV);
		}
		
		shadow.position=transform.position;
		Vector3 shadowPos=shadow.position;
		shadowPos.y=0;
		shadow.position=shadowPos;
		shadow.rotation=Quaternion.LookRotation(Vector3.up,-transform.forward);
	}

	public virtual void FixedUpdate() {
		if (canons.Length>0 && !isDead) {
			// At 0 the current cannon fires, the next wait is roughly 20 to 145 steps, and canonI
			// wraps to 0 after the last cannon.
			if (randCount==0) {
				Instantiate(canonExp, canons[canonI].position, canons[canonI].rotation);
				if (C!=null) CAudio.Play();
				
				randCount=(int)(Mathf.PerlinNoise(Time.fixedTime,0)*125+20);
				
				canonI++;
				if (canonI>=canons.Length) canonI=0;
			}
			randCount--;
		}
		
		if (isDead) {
			addForce=Vector3.zero;
			addForce.y=-0.03f;
			// Sinking applies a downward velocity change of 0.03 per step and a mass-scaled roll
			// from deadTorq about the right and forward axes.
			levelTorq=deadTorq.x*transform.right + deadTorq.z*transform.forward;
			GetComponent<Rigidbody>().AddForce(addForce, ForceMode.VelocityChange);
			GetComponent<Rigidbody>().AddTorque(levelTorq * GetComponent<Rigidbody>().mass);
			// Alpha falls 0.002 per step, so a full fade takes 500 physics steps.
			alpha-=0.002f;
			if (alpha<0) alpha=0;
			for (i=0;i<fadeObjects.Length;i++) {
				Color color=fadeMats[i].color;
				color.a=alpha;
				fadeMats[i].color=color;
			}
		}
		else if (!isKinematic) {
			relativeSpeed = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);
			// Local sideways speed is cancelled each step, height is pulled toward 0 by a tenth of
			// the offset, and levelTorq turns up back toward world up.
			addForce.x=-relativeSpeed.x;
			addForce.y=-0.1f*transform.position.y;
			levelTorq=50*Vector3.Cross(transform.up, Vector3.up);
			
			if (AI_mesh!=null) {
				wpv=AICenter(CircleIndex(AI_index,AI_count))-transform.position;
				// The waypoint advances within 50 units. Steering scales with addForce.z, so a
				// ship with zero forward force does not turn.
				if (wpv.magnitude<50) AI_index=CircleIndex(AI_index+1, AI_count);
				wpv.Normalize();
				addTorq=50*addForce.z*Vector3.Cross(transform.forward, wpv);
			}

			GetComponent<Rigidbody>().AddRelativeForce(addForce, ForceMode.VelocityChange);
			GetComponent<Rigidbody>().AddTorque((levelTorq+addTorq) * GetComponent<Rigidbody>().mass);
		}
	}
	
	public override void Explode() {
		blood=0;
		isDead=true;
		
		XAudio.clip=X;
		XAudio.volume=1;
		XAudio.Play();
		if (BAudio!=null) {
			BAudio.clip=B;
			BAudio.Play();
		}
		
		if (smoke!=null) {
			thisExplosion = Instantiate(smoke, transform.position, transform.rotation);
			thisExplosion.transform.parent=transform;
		}
		
		if (bigExp!=null) Instantiate(bigExp, transform.position, Quaternion.identity);
		
		if (type!=-1) {
			Vector3 scale=GCtrl.ui_eblood.localScale;
			scale.x=0;
			GCtrl.ui_eblood.localScale=scale;
			Destroy(gameObject,40.0f);
		}
		
		// A kinematic ship becomes a physics body on death, so the sinking forces in FixedUpdate
		// take effect.
		if (isKinematic) {
			if (collisions.Length==3){
				collisions[0].enabled=false;
				collisions[1].convex=true;
				collisions[2].convex=true;
			}
			isKinematic=false;
			GetComponent<Rigidbody>().isKinematic=false;
		}
	}
	
	/// <summary>
	/// Wraps by one count only: with count 10, index 10 gives 0 and -1 gives 9.
	/// </summary>
	public virtual int CircleIndex(int index, int count) {
		if (index > count-1) return index-count;
		if (index < 0) return index+count;
		return index;
	}
	
	/// <summary>
	/// Maps mesh vertex (x,y,z) to world point (-x,z,y).
	/// </summary>
	public virtual Vector3 AICenter(int index) {
		Vector3 center;
		Vector3 vertex;
		vertex=AI_mesh.vertices[index];
		center.x=-vertex.x;
		center.y=vertex.z;
		center.z=vertex.y;
		return center;
	}
	
	public override void Main() {}
}
