using System;
using UnityEngine;

[Serializable]
public class ParticleSound : MonoBehaviour {
	public ParticleSystem m_System;
  	public ParticleSystem.Particle[] m_Particles;
  	public int numParticlesAlive;
	public AudioSource XAudio;
	public float timeAlive;
	
	public int lastAlive;
	
	// Start is called once before the first execution of Update after the MonoBehaviour is created
	public virtual void Start () {
		m_System = GetComponent<ParticleSystem>();
        // Sized to maxParticles so GetParticles can copy every live particle.
        m_Particles = new ParticleSystem.Particle[m_System.maxParticles];
	}
	
	// FixedUpdate is called every fixed clock-rate
	public virtual void FixedUpdate () {
        numParticlesAlive = m_System.GetParticles(m_Particles);
        
        for (var i = 0; i < numParticlesAlive; i++) {
            timeAlive = m_Particles[i].startLifetime - m_Particles[i].lifetime;
        }
        
        // Plays only when the live count grows since the last step, i.e. on new emissions;
        // lastAlive starts at 0, so the first burst sounds.
        if (numParticlesAlive > lastAlive)
        	XAudio.Play();
        lastAlive = numParticlesAlive;
	}
}
