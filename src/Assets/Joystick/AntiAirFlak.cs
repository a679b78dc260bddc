/*
 * Spawns decorative flak bursts at random points in a 400×100×400 ellipsoid around this object,
 * each destroyed after 10.1 seconds. A Perlin-noise countdown sets 5 to 60 steps before the first
 * burst and 10 to 60 between bursts.
 */
using UnityEngine;

[System.Serializable]
public class AntiAirFlak : MonoBehaviour {
	public GameObject explosion;
	private GameObject thisExplosion;
	private Vector3 pos;
	private int randCount;
	public float cc;
	public void Start() {
		randCount=(int)(Mathf.PerlinNoise(Time.fixedTime,0)*55+5);
	}
	public void FixedUpdate () {
		if(randCount==0) {
			pos=transform.position+Vector3.Scale(Random.insideUnitSphere,new Vector3(400,100,400));
			thisExplosion= Instantiate(explosion,pos,Quaternion.identity);
			Destroy(thisExplosion,10.1f);
			cc=Mathf.PerlinNoise(Time.fixedTime*31.42f,43);
			randCount=(int)(cc*50+10);
		}
		randCount--;
	}
}
