/*
 * Places this child object on the surface straight below its parent and records the parent's
 * height above that surface. Start and Update run the same steps: cast a ray down from 10 units
 * above the parent, place the object at its original offset turned by the parent's rotation, lower
 * it to the hit height, align it to the hit normal, and store the height. When the ray hits
 * nothing, the object and the height keep their last values.
 */
using System;
using UnityEngine;

[Serializable]
public class PlaneShadow : MonoBehaviour
{
	private Vector3 org_pos;
	private Quaternion to;
	private RaycastHit hit;
	public float height;

	public virtual void Start()
	{

		// Captured once, before the first placement, because later placement overwrites the world
		// position and with it the local position.
		org_pos = this.transform.localPosition;


        // The ray starts 10 units above the parent, so ground a little above the parent's pivot is
        // still hit; it reaches 5000 units and tests only the layers in mask 528.
        if (Physics.Raycast(this.transform.parent.position + (10) * Vector3.up, -Vector3.up, out hit, 5000, 528))
		{
			// TransformDirection applies the parent's rotation, but not its scale, to the stored
			// offset.
			this.transform.position = this.transform.parent.position + this.transform.parent.TransformDirection(org_pos);

			
			this.transform.position = new Vector3(this.transform.position.x, hit.point.y, this.transform.position.z);

			
			// The object's forward axis follows the surface normal, with the parent's forward as
			// the up hint.
			this.transform.rotation = Quaternion.LookRotation(hit.normal, this.transform.parent.forward);

			
			height = this.transform.parent.position.y - hit.point.y;
			
			// Clamped to at least 1, which also covers a hit above the parent's pivot, where the
			// difference is negative.
			if (height < 1)
				height = 1;
		}
	}
	
	public virtual void Update()
	{
        if (Physics.Raycast(this.transform.parent.position + (10) * Vector3.up, -Vector3.up, out hit, 5000, 528))
		{
			this.transform.position = this.transform.parent.position + this.transform.parent.TransformDirection(org_pos);
			
			this.transform.position = new Vector3(this.transform.position.x, hit.point.y, this.transform.position.z);
			
			this.transform.rotation = Quaternion.LookRotation(hit.normal, this.transform.parent.forward);

			height = this.transform.parent.position.y - hit.point.y;
			
			if (height < 1)
				height = 1;
		}
	}

	public virtual void Main()
	{
	}
}
