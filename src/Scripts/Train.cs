/*
 * Train target: each physics step it pushes itself forward and steers toward either a target
 * Transform or the next vertex of AI_mesh. Dead trains get low drag so they roll on, and the
 * shadow stays at height 0.2.
 */
using UnityEngine;
using System;

[Serializable]
public class Train : Target {
	public Vector3 relativeSpeed=Vector3.zero;
	public float speed;
	public float steer=1;
	public float sine=0;
	
	public Transform shadow;
	public Transform target;
	
	private Vector3 levelTorq=Vector3.zero;
	private Vector3 wpv;
	
	private int AI_count;
	public Mesh AI_mesh;
	public int AI_index;
	
	public override void Start() {
		if (AI_mesh!=null) AI_count=AI_mesh.vertexCount;
	}
	
	public virtual void Update() {
	}

	public virtual void FixedUpdate() {
		if (isDead) {
			GetComponent<Rigidbody>().drag=0.1f;
			GetComponent<Rigidbody>().angularDrag=0.1f;
		}
		else {
			// The velocity change is (-vx, 0, speed) in local axes, so sideways speed is cancelled
			// and speed is added forward; local velocity (3,-1,10) with speed 2 gives (-3,0,2).
			relativeSpeed=transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);
			relativeSpeed.y=0;
			relativeSpeed.z=-speed;
			GetComponent<Rigidbody>().AddRelativeForce(-relativeSpeed, ForceMode.VelocityChange);

			// A target Transform takes priority over the waypoint mesh, and its turn torque
			// ignores steer.
			if (target!=null) {
				wpv=target.position-transform.position;
				wpv.Normalize();
				GetComponent<Rigidbody>().AddTorque(Vector3.Cross(transform.forward, wpv) * GetComponent<Rigidbody>().mass);
			}
			else if (AI_mesh!=null) {
				wpv=AICenter(CircleIndex(AI_index,AI_count))-transform.position;
				// The waypoint advances within 20 units.
				if (wpv.magnitude<20) AI_index=CircleIndex(AI_index+1, AI_count);
				wpv.Normalize();
				GetComponent<Rigidbody>().AddTorque(steer*Vector3.Cross(transform.forward, wpv) * GetComponent<Rigidbody>().mass);
			}
		}
		
		if (shadow!=null) {
			shadow.position=transform.position;
			Vector3 shadowPos=shadow.position;
			shadowPos.y=0.2f;
			shadow.position=shadowPos;
			shadow.rotation=Quaternion.LookRotation(Vector3.up,transform.forward);
		}
	}
	
	public virtual int CircleIndex(int index, int count) {
		if (index > count-1) return index-count;
		if (index < 0) return index+count;
		return index;
	}
	
	public virtual Vector3 AICenter(int index) {
		Vector3 center;
		Vector3 vertex;
		vertex=AI_mesh.vertices[index];
		center.x=-vertex.x;
		center.y=vertex.z;
		center.z=vertex.y;
		return center;
	}
	
	/// <summary>
	/// Unit direction from waypoint index-1 to waypoint index, wrapped around the loop.
	/// </summary>
	public virtual Vector3 AIDirection(int index) {
		Vector3 direction;
		direction=AICenter(CircleIndex(index,AI_count))-AICenter(CircleIndex(index-1,AI_count));
		direction.Normalize();
		return direction;
	}
	
	public override void Main() {}
}
