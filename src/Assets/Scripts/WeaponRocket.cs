/*
 * Moves the rocket along its local right axis at 5 units per second. When it hits anything not
 * tagged Player, it spawns an explosion, starts Trigger on each listed script and destroys itself.
 */
using UnityEngine;

public class WeaponRocket : MonoBehaviour {

	public Transform spawnExplosion;
	public MonoBehaviour [] triggerOnExplosion;

	void OnCollisionEnter2D(Collision2D col)
	{
		if (col.transform.tag != "Player") {
						Instantiate (spawnExplosion, transform.position, Quaternion.identity);

						foreach (MonoBehaviour scr in triggerOnExplosion) {
				scr.StartCoroutine ("Trigger");
						}
						Destroy (gameObject);
				}
	}

	void FixedUpdate()
	{
		transform.Translate (Vector3.right * 5.0f * Time.deltaTime);
	}
}
