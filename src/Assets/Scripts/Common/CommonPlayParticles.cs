using UnityEngine;

public class CommonPlayParticles : MonoBehaviour {

	//list of particle systems
	public ParticleSystem[] particles;

	//trigger all of the particles, useful for bursts
	public void Trigger () {

		foreach (ParticleSystem p in particles) {


			// Passing true also plays every child particle system.
			p.Play(true);


		}


	}
}
