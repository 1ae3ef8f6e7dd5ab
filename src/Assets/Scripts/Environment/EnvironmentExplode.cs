/*
 * Trigger damages every other destructible EnvironmentHit within damageRadius, or destroys it
 * outright when destroyOnRadiusDamage is set, then destroys this object.
 */
using UnityEngine;

public class EnvironmentExplode : MonoBehaviour {

	public float explosionDamage = 50;
	public float damageRadius = 15;

	public void Trigger () {

		//damage all scenery nearby
		EnvironmentHit[] targets = FindObjectsOfType(typeof(EnvironmentHit)) as EnvironmentHit[];

		foreach (EnvironmentHit target in targets) {

			//we wont be destructable
			if (target.gameObject != gameObject && target.environmentHealth != 0 && Vector3.Distance(transform.position, target.transform.position) < damageRadius) {

				if (!target.destroyOnRadiusDamage)
					target.Hit(target.transform.position, explosionDamage);
				else
					Destroy(target.gameObject);
			}
		}

		Destroy(gameObject);
	}
}
