/*
 * A projectile launched at 1000 units per second along its forward axis that lives 30 physics
 * steps. Each step it checks a ray on layers 0, 4, 9 and 10. On a hit that isn't part of the
 * shooter it spawns a splash or explosion, damages any Target on the hit transform and destroys
 * itself.
 */
using UnityEngine;

[System.Serializable]
public class Bullet : MonoBehaviour {
	public int strength=10;
	public GameObject explosion;
	public GameObject waterSplash;
	public int timecount;
	public RaycastHit hit;
    public Target target;
	public GameObject thisExplosion;
	public Target self;
	public void Awake () {
		GetComponent<Rigidbody>().velocity = 1000*transform.forward;
	}
	public void FixedUpdate () {
		timecount++;
		if(timecount>30) Destroy(gameObject);	
		// The ray starts 20 units behind and reaches 10 ahead, covering ground the fast bullet
		// passed since the previous step.
		if(Physics.Raycast(transform.position-20*transform.forward,transform.forward,out hit,30,1 << 4 | 1 << 9 | 1<<10 | 1)) {
			// Colliders whose parent is the shooter are ignored.
			if(self==null || hit.collider.transform.parent!=self.transform) {
				if(hit.transform.tag=="water") {
					thisExplosion=Instantiate(waterSplash,hit.point,Quaternion.identity);
					Destroy(thisExplosion,1);
				}
				else thisExplosion=Instantiate(explosion,hit.point,Quaternion.identity);
				
				target=hit.transform.GetComponent<Target>();
				if(target!=null) target.Hit(strength,self);
				Destroy(gameObject);
			}
		}
	}
}
