using UnityEngine;

public class EnvironmentExplode : MonoBehaviour {

	public float explosionDamage = 50;
	public float damageRadius = 15;

	public void Trigger () {

		//damage all npcs nearby
		EnvironmentHit[] npcs = FindObjectsOfType(typeof(EnvironmentHit)) as EnvironmentHit[];

		foreach (EnvironmentHit npc in npcs) {

			//we wont be destructable
			if (npc.gameObject != gameObject && npc.environmentHealth != 0 && Vector3.Distance(transform.position, npc.transform.position) < damageRadius) {

				if (!npc.destroyOnRadiusDamage)
					npc.Hit(npc.transform.position, explosionDamage);
				else
					Destroy(npc.gameObject);
			}
		}

		Destroy(gameObject);
	}
}
