/*
 * Turns a mesh to face the scene camera and fades its vertex colors on each physics step.
 */
using UnityEngine;
using System;

[Serializable]
public class Glow : MonoBehaviour
{
	public Transform GameCam;
	public Vector3 scale;
	public float alpha;
	public Mesh mesh;
	public Color[] colors;
	public int i;

	public Glow()
	{
		alpha = 2;
	}

	public virtual void Start()
	{
		// Takes whichever Camera FindObjectOfType returns; with none found the facing steps are
		// skipped.
		GameCam = ((Camera)FindObjectOfType(typeof(Camera))).transform;
		
		if(GameCam)
			transform.LookAt(GameCam, Vector3.up);
		scale = Vector3.one * 1;
		mesh = ((MeshFilter)transform.GetComponent(typeof(MeshFilter))).mesh;
		colors = mesh.colors;
		i = 0;
		while(i<colors.Length)
		{
			colors[i] *= 0.6f;
			i++;
		}
		mesh.colors = colors;
	}

	/// <summary>
	/// Each step multiplies all four color channels, alpha included, by 0.7, so after 10 steps a
	/// channel holds about 0.6 × 0.028 ≈ 0.017 of its original value.
	/// </summary>
	public virtual void FixedUpdate()
	{
		i = 0;
		while(i<colors.Length)
		{
			colors[i] *= 0.7f;
			i++;
		}
		mesh.colors = colors;
		if(GameCam)
			transform.LookAt(GameCam, Vector3.up);
	}
	
	public virtual void Main()
	{
		
	}
}
