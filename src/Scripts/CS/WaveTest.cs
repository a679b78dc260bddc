/*
 * Follows the target on x and z while keeping its own height, and each frame publishes the first
 * four _wave coefficients as the global shader vector "_wave".
 */
using UnityEngine;

[System.Serializable]
public class WaveTest : MonoBehaviour
{

	public Transform target;
	public float[] _wave;
    
	public void Start()
	{
	}
	
	public void Update()
	{
		transform.position = new Vector3(target.position.x,transform.position.y,transform.position.z);
		transform.position = new Vector3(transform.position.x,transform.position.y,target.position.z);
		Shader.SetGlobalVector("_wave",new Vector4(_wave[0],_wave[1],_wave[2],_wave[3]));
	}

	public void FixedUpdate ()
	{
	}

	public void Main()
	{

	}

}//class
