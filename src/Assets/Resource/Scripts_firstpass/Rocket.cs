/*
 * Moves a projectile forward every physics step. When a raycast finds something ahead, it spawns
 * an explosion, or a water splash on objects tagged "water", at the hit point. It then enables the
 * sphere collider so that OnTriggerEnter can pass strength as damage to any Target it overlaps,
 * and removes itself on the next step.
 */
using UnityEngine;

public 
class Rocket : MonoBehaviour {
	
	public int strength = 100;
	public GameObject explosion;
	public GameObject waterSplash;
	public Vector3 addForce;
	public int timecount = 0;
	public RaycastHit hit;
	public Target damage;
	public int state = 0;
	public SphereCollider Bcollider;
	public GameObject thisExplosion;
	public Transform flare;
	public Transform GameCam; //This variable stores the in game camera
	public Target self;
	
	void Start(){ //Grab the in game camera when it is instantiated
		GameCam = ((Camera) Object.FindObjectOfType(typeof(Camera))).transform;	

	}
	void FixedUpdate ()
	{
		if(GameCam) flare.LookAt( GameCam, Vector3.up );
		if(state == 0){
			GetComponent<Rigidbody>().AddRelativeForce (addForce,ForceMode.VelocityChange);
			timecount++;
			// timecount counts physics steps, so a rocket that hits nothing is destroyed on its
			// 121st step.
			if(timecount > 120){
				Destroy(gameObject);
			}
			// The ray looks only 30 units ahead and only on layers 4, 9 and 10.
			if (Physics.Raycast (transform.position,transform.forward,out hit,30,(1<<4 | 1<<9 | 1<<10 ))){
				if(hit.transform.tag == "water") thisExplosion = Instantiate(waterSplash,hit.point,Quaternion.identity);
				else thisExplosion = Instantiate(explosion,hit.point,Quaternion.identity);
				GetComponent<Rigidbody>().velocity = Vector3.zero;
				transform.position = hit.point;
				Bcollider.enabled = true;
				state = 1;
			}
		}
		else if(state == 1){
			Destroy(thisExplosion,2f);
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter (Collider other)
	{
		damage = other.GetComponent(typeof(Target)) as Target;
		// Falls back to the parent's Target, so hits on child colliders still deal damage.
		if(damage==null && other.transform.parent!=null)
		damage = other.transform.parent.GetComponent(typeof(Target)) as Target;
		if(damage != null) damage.Hit(strength,self);
	}
}
