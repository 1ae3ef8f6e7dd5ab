/*
 * Gives a scenery object optional health. Hit spawns a hit effect and, while environmentHealth is
 * positive, subtracts damage. Once remaining health is below zero, it spawns the death prefabs,
 * starts each triggerOnDeath script's Trigger coroutine and destroys itself. A collision with the
 * Player starts the triggerOnPlayerCollision coroutines.
 */
using UnityEngine;

public class EnvironmentHit : MonoBehaviour {

	public Transform hitFX;
	public float environmentHealth;
	[HideInInspector] public float currentEnvironmentHealth;

	public Transform[] spawnOnDeath;

	public MonoBehaviour[] triggerOnDeath;

	public MonoBehaviour[] triggerOnPlayerCollision;

	public bool destroyOnRadiusDamage;

	void Start () {

		if (environmentHealth != 0)
			currentEnvironmentHealth = environmentHealth;

	}

	public void Hit (Vector2 hitPoint, float damage) {

		if (hitFX != null) {
			//hitPoint
			Instantiate(hitFX, new Vector3(hitPoint.x, hitPoint.y, 0), Quaternion.identity);
		}

		// A zero or negative environmentHealth makes the object take no damage, though the hit
		// effect still shows.
		if (environmentHealth > 0) {
			
			currentEnvironmentHealth -= damage;

			if (currentEnvironmentHealth < 0) {

				foreach (Transform spawn in spawnOnDeath) {

					Instantiate(spawn, transform.position, Quaternion.identity);

				}


				foreach (MonoBehaviour mb in triggerOnDeath) {

					// Started by name, so each listed script needs a Trigger method.
					mb.StartCoroutine("Trigger");
				}

				Destroy(gameObject);
			}
		}
	}

	void OnCollisionEnter2D (Collision2D collider) {
		
		if (collider.transform.tag == "Player") {
			if (triggerOnPlayerCollision.Length > 0) {
				foreach (MonoBehaviour m in triggerOnPlayerCollision) {
					m.StartCoroutine("Trigger");
				}
			}
		}
	}

}
