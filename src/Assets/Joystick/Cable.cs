/*
 * Stretches a cable mesh toward an airplane's hook. When a collider enters the trigger, its
 * parent's Airplane supplies the Hook as target. Each frame, vertices 1 and 3 are offset by the
 * hook's local position. Once the airplane is no longer hooked, they snap back and the target is
 * cleared.
 */
using UnityEngine;

[System.Serializable]
public class Cable : MonoBehaviour {
	public Transform target;
	public Airplane player;
	public Vector3 bmax;
	private Vector3 target_pos;
	
	private Vector3 v1_pos;
	private Vector3 v3_pos;
	private Mesh mesh;
	private Vector3[] vertices;
	private Vector3[] normals;
	
	public void Start () {
        mesh = GetComponent<MeshFilter>().mesh;
        vertices = mesh.vertices;
        normals = mesh.normals;
        
        v1_pos=vertices[1];
        v3_pos=vertices[3];
        
        // Moves the bounds center to x -60 while keeping its other axes.
        bmax=mesh.bounds.center;
        bmax.x=-60;
        Bounds meshBounds=mesh.bounds;
        meshBounds.center=bmax;
        mesh.bounds=meshBounds;
	}
	public void Update() {
		if(!target) return;
		target_pos=transform.InverseTransformPoint(target.position);
		// Offsets apply to the stored originals, so they never accumulate across frames.
		vertices[1]=v1_pos+target_pos;
		vertices[3]=v3_pos+target_pos;
		mesh.vertices=vertices;
		
		if(!player.isHooked) {
			target=null;
			vertices[1]=v1_pos;
			vertices[3]=v3_pos;
			mesh.vertices=vertices;
		}
	}
	public void OnTriggerEnter(Collider other) {
		player=other.transform.parent.GetComponent<Airplane>();
		target=player.Hook;
	}
}
