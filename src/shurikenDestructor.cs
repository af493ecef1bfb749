/*
 * Keeps a time-managed particle effect in its palette colour and removes it when it is done. On
 * Start the system takes liveManager's current colour for this object's tag; colorUpdate recolours
 * the particles alive now to the system's startColor; once the system has finished and no particle
 * is alive, the object is destroyed.
 */
using UnityEngine;

public class shurikenDestructor : MonoBehaviour {

	private ParticleSystem ps;

	void Awake () {
		ps = GetComponent<ParticleSystem>();
	}

	void Start () {
		ps.startColor = GameObject.FindWithTag("manager").GetComponent<liveManager>().getCurrentColor(tag);
		colorUpdate();
	}

	void Update () {
		if (!ps.IsAlive()) {
			Destroy(gameObject);
		}
	}

	public void colorUpdate () {
		ParticleSystem.Particle[] particles = new ParticleSystem.Particle[ps.particleCount];
		int count = ps.GetParticles(particles);
		for (int i = 0; i < count; i++) {
			particles[i].color = ps.startColor;
		}
		ps.SetParticles(particles, count);
	}
}
