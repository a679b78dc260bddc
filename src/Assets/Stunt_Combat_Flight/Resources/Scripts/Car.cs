/*
 * Drives a Target-derived body. Each physics step removes its local sideways velocity and adds
 * speed to its forward velocity, then steers by torque. A target transform comes first, then a
 * loop of AI_mesh vertices, then a sine-varied constant yaw. Steering stops once isDead, and a
 * hard hit calls Explode. An optional shadow is laid on the ground below.
 */
using UnityEngine;

[System.Serializable]
public class Car : Target {
	
	public Vector3 relativeSpeed = Vector3.zero;
	public float speed;
	public float steer = 1;
	public float sine;
	public Transform shadow;
	public Transform target;
	Vector3 levelTorq = Vector3.zero;
	Vector3 wpv;
	RaycastHit hit;
	int AI_count;

	public Mesh AI_mesh;
	public int AI_index;

	public virtual void Start () {
		if (AI_mesh != null)
			AI_count = AI_mesh.vertexCount;
		// Starts at 40 times speed along forward.
		GetComponent<Rigidbody>().velocity = speed*40*transform.forward;
		if (XAudio == null) {
			XAudio = (AudioSource) gameObject.AddComponent(typeof(AudioSource));
			XAudio.rolloffMode = AudioRolloffMode.Linear;
			XAudio.maxDistance = 1000;
			XAudio.loop = false;
			XAudio.playOnAwake = false;
			XAudio.volume = 0.4f;
			XAudio.spatialBlend = 1;
		}
		XAudio.clip = H;
	}
	
	public virtual void FixedUpdate () {
		if(isDead){
			GetComponent<Rigidbody>().drag = 0.20f;
			GetComponent<Rigidbody>().angularDrag = 0.1f;
		}
		else {
			relativeSpeed = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);
			relativeSpeed.y = 0;
			relativeSpeed.z = -speed;
			GetComponent<Rigidbody>().AddRelativeForce(-relativeSpeed,ForceMode.VelocityChange);
			
			if (target != null) { // tracking mode
				wpv = target.position - transform.position;
				wpv.Normalize();
				// The cross product's length is the sine of the heading error, so torque fades as
				// the car lines up.
				GetComponent<Rigidbody>().AddTorque( Vector3.Cross(transform.forward,wpv)*GetComponent<Rigidbody>().mass );
			} else if (AI_mesh != null) { // AI mode
				wpv = AICenter(CircleIndex(AI_index,AI_count)) - transform.position;
		
				// Moves to the next vertex within 20 units, wrapping after the last.
				if (wpv.magnitude < 20)
					AI_index = CircleIndex(AI_index+1,AI_count);
				
				wpv.Normalize();
				GetComponent<Rigidbody>().AddTorque( Vector3.Cross(transform.forward,wpv)*steer*GetComponent<Rigidbody>().mass );
			} else { // steer mode
				// Yaw torque of (sin(0.03*frame_i)*sine + steer)*mass around local up.
				GetComponent<Rigidbody>().AddTorque( (Mathf.Sin(0.03f*GCtrl.frame_i)*sine + steer)*GetComponent<Rigidbody>().mass*transform.up );
			}
		}
			
		if ( shadow != null ) {
			shadow.position = transform.position;
			// The ray reaches 20 down; with no hit the shadow drops 20 below the car.
			if (Physics.Raycast(transform.position,-Vector3.up,out hit, 20, 528)) {
				shadow.position
					= new Vector3(shadow.position.x, hit.point.y, shadow.position.z);
			} else shadow.position = new Vector3(shadow.position.x, shadow.position.y-20, shadow.position.z);
			// The shadow's forward points up and its up follows the car's forward.
			shadow.rotation = Quaternion.LookRotation(Vector3.up, transform.forward);
		}
	}
	public virtual void OnCollisionEnter ( Collision collision ) {
		if(isDead)
			return;
		if(collision.relativeVelocity.magnitude > 60 
		   || Vector3.Dot(collision.relativeVelocity, collision.contacts[0].normal) > 15 ) {
			Explode();
		}
	}
	
	public virtual int CircleIndex(int index, int count) {
		// Corrects by one count only: with count 5, 5 gives 0, -1 gives 4, 11 gives 6.
		return index <= count-1 ? index >= 0 ? index : index + count : index - count;
	}
	public virtual Vector3 AICenter ( int index ) {
		Vector3 c;
		Vector3 ret;
		c = AI_mesh.vertices[ index ];
		// Maps vertex (x,y,z) to (-x,z,y): (1,2,3) becomes (-1,3,2), with no mesh transform
		// applied.
		ret.x = -c.x;
		ret.y = c.z;
		ret.z = c.y;
		return ret;
	}
	
	public virtual Vector3 AIDirection ( int index ) {
		Vector3 dir;
		// Unit direction from the car to the wrapped waypoint.
		dir = AICenter ( CircleIndex(index,AI_count) ) - transform.position;
		dir.Normalize();
		return dir;
	}
	
}
