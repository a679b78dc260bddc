/*
 * A Target variant for a bridge. Explode swaps the live model for the wreck, plays sounds and
 * effects, and releases its rigidbody with a slight upward drift and spin. Once dead, FixedUpdate
 * adds heavy drag below height 5 and freezes the body as kinematic below height 2.
 */
using UnityEngine;

[System.Serializable]
public class Bridge : Target {
	public GameObject splash;
	public bool isWater;
	private Vector3 wpv;
	public override void FixedUpdate(){
		// Nothing happens until Explode has set isDead.
		if(!isDead) return;
		if(transform.position.y<5 && !isWater) {
			isWater=true;
			GetComponent<Rigidbody>().drag=3;
			GetComponent<Rigidbody>().angularDrag=0.5f;
		}
		if(transform.position.y<2 && !GetComponent<Rigidbody>().isKinematic) GetComponent<Rigidbody>().isKinematic=true;
	}
	
	public override void Explode () {
        blood=0;
        isDead=true;

		XAudio.clip=X;
		XAudio.volume=1;
		XAudio.Play();

		if(BAudio!=null) {
			BAudio.clip=B;
			BAudio.pitch=0.7f;
			BAudio.Play();
		}
		
		if(smoke!=null) {
			thisExplosion=Instantiate(smoke,transform.position,Quaternion.identity);
			thisExplosion.transform.parent=transform;
		}
		if(bigExp!=null) Instantiate(bigExp,transform.position,Quaternion.identity);
		live.gameObject.SetActive(false);
		dead.gameObject.SetActive(true);
		GetComponent<Rigidbody>().isKinematic=false;
		GetComponent<Rigidbody>().velocity=Vector3.zero;
		GetComponent<Rigidbody>().velocity=new Vector3(0,0.5f,0);
		GetComponent<Rigidbody>().angularVelocity=0.05f*transform.forward;
		// The enemy health bar is emptied only for Targets whose type is not -1.
		if(type!=-1) {
			Vector3 bloodScale=GCtrl.ui_eblood.localScale;
			bloodScale.x=0;
			GCtrl.ui_eblood.localScale=bloodScale;
		}
	}
}
