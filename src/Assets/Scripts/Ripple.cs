/*
 * Grows the ripple transform and fades its mesh's vertex alpha on each fixed step, then removes
 * the whole object after 2 seconds.
 */
using System;
using UnityEngine;

[Serializable]
public class Ripple : MonoBehaviour
{
	public Transform ripple;
	public Vector3 scale;
	public float alpha;
	public Mesh mesh;
	public Color[] colors;

	public virtual void Start()
	{
		this.scale = Vector3.one * 0.15f;
		// MeshFilter.mesh gives this object its own mesh instance, so rewriting its colors leaves
		// the shared asset alone.
		this.mesh = ((MeshFilter)this.ripple.GetComponent(typeof(MeshFilter))).mesh;
		this.colors = this.mesh.colors;
		UnityEngine.Object.Destroy(this.gameObject, 2f);
	}

	public virtual void FixedUpdate()
	{
		
		this.ripple.localScale += this.scale;

		int i = 0;
		while (i < colors.Length)
		{
			this.colors[i].a = this.alpha;


			i++;
		}

		this.mesh.colors = this.colors;

	
		// Alpha starts at 2 and shrinks by 5% per step; after 14 steps it is 2 × 0.95^14 ≈ 0.98.
		this.alpha *= 0.95f;
	}

	public virtual void Main()
	{
	}
	public Ripple()
	{
		alpha = 2;
	}
}
