/*
 * Turns the particle emitter on for 0.2 seconds after spawning, then stops emission.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class Tiresmoke : MonoBehaviour {
	
	public Tiresmoke() {
	}
	
	public virtual IEnumerator Start() {
		ParticleEmitter emitter = GetComponent<ParticleEmitter>();
		emitter.emit=true;
		yield return new WaitForSeconds(0.2f);
		emitter.emit=false;
	}
	
	public virtual void Main() {}
}
