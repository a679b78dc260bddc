/*
 * A dropped bomb that casts a short ray along its velocity each step. On water at high speed and a
 * shallow angle it skips. Otherwise it spawns an effect, stops, grows its trigger to the blast
 * radius, then destroys itself on the next step. The trigger damages up to four distinct Targets
 * once each, never the dropper.
 */
using UnityEngine;

[System.Serializable]
public class Bomb : MonoBehaviour {
	public int strength=500;
	public float radius=30;
	public float duration=2;
	public GameObject explosion;
	public GameObject waterSplash;
	private GameObject thisExplosion;
	private Ray ray;
	private RaycastHit hit;
	private int  timecount;
	private Vector3 vv;
    public Target damage;
    
    public int state;
    public SphereCollider Bcollider;
    public Target self;
	
	public Target[] targets;
	public int i;
	
	public void Start() {
		// A bomb dropped by the player is handed to the game camera to follow.
		if(self==self.GCtrl.player) {
			self.GCtrl.GameCam.bomb=transform;
			self.GCtrl.GameCam.CamSet=false;
			self.GCtrl.GameCam.TargetCamCount=8;
		}
		targets=new Target[4];
	}
	public void FixedUpdate () {
		timecount++;
		// Hard lifetime cap of 900 physics steps.
		if(timecount>900) Destroy(gameObject);
		
		if(state==0) {
			if(Physics.Raycast(transform.position,GetComponent<Rigidbody>().velocity,out hit,10,1 << 4 | 1 << 9 | 1<<10)) {
				if(hit.transform.tag=="water") {
					thisExplosion=Instantiate(waterSplash,hit.point,Quaternion.identity);
					vv=GetComponent<Rigidbody>().velocity;
					// Skip case: faster than 100 and falling slower than 25; e.g. velocity
					// (120,-10,0) becomes (114,9.5,0), keeping 95% and bouncing upward.
					if(vv.magnitude>100 && vv.y>-25) {
						vv*=0.95f;
						vv.y*=-0.95f;
						GetComponent<Rigidbody>().velocity=vv;
						return;
					}	
				}
				else thisExplosion=Instantiate(explosion,hit.point,Quaternion.identity);
				GetComponent<Rigidbody>().velocity=Vector3.zero;
				transform.position=hit.point;
				Bcollider.enabled=true;
				Bcollider.radius=radius;
				state=1;
			}
		}
		else if(state==1) {
			// State 1 lasts one step, giving the enlarged trigger a physics step to report
			// overlaps before removal.
			Destroy(thisExplosion,duration);
			Destroy(gameObject);
		}
	}
	 public void OnTriggerEnter(Collider other) {
		damage=other.GetComponent<Target>();
		if(damage==null && other.transform.parent!=null) damage=other.transform.parent.GetComponent<Target>();
		if(damage!=null) {
			if(damage==self) return;
			// Slots record Targets already hit: a repeat stops at its own slot, a new one fills
			// the first empty slot and takes damage, and a fifth distinct Target finds no slot and
			// is spared.
			for(i=0;i<targets.Length;i++) {
				if(targets[i]==damage) {
					break;
				}	
				if(targets[i]==null) {
					targets[i]=damage;
					damage.Hit(strength,self);
					break;
				}
			}
		}
    }
}
