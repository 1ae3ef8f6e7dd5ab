/*
 * Tracks an enemy's health and its melee attack on the player. DoDamage spawns a hit effect and
 * subtracts damage. Once health is below zero, it spawns gore, gives the player blood, adds camera
 * shake and destroys the enemy. FixedUpdate charges a melee timer and, when the player is closer
 * than meleeDistance, resets it and starts the player's SubtractBlood coroutine.
 */
using UnityEngine;

public class AIController : MonoBehaviour {

	public Transform hitFX;
	public Transform displayTransform;
	public Animator anim;
	public Transform[] goreTransforms;
	public float health = 10;
	public float giveBlood = 20;

	public float meleeDistance = 2;
	public float meleeDamage = 5;
	public float meleeRestoreTime = 1;
	private float meleeCharge = 0;

	public void DoDamage (float damage, Vector2 hitPoint) {

		//hitPoint
		Instantiate(hitFX, new Vector3(hitPoint.x, hitPoint.y, 0), Quaternion.identity);

		health -= damage;

		if (health < 0) {

			foreach (Transform gore in goreTransforms) {

				Instantiate(gore, transform.position, Quaternion.identity);

				// Integer Random.Range(0, 5) gives 0 to 4, so after each gore piece there is a
				// one-in-five chance that no more pieces spawn.
				if (Random.Range(0, 5) == 2) {

					break;
				}
			}

			//Adjust the blood amount
			PlayerController.Instance().AddBlood(giveBlood);
			PlayerCameraShake.Instance().shakeAmount += 20;

			//kill anyway
			Destroy(gameObject);
		}
	}

	void FixedUpdate () {

		// A meleeDistance of zero turns the melee attack off entirely.
		if (meleeDistance != 0 && meleeCharge < meleeRestoreTime)
			meleeCharge += Time.deltaTime;

		if (PlayerController.Instance() != null && meleeDistance != 0) {
			if (Vector3.Distance(transform.position, PlayerController.Instance().transform.position) < meleeDistance && meleeCharge > meleeRestoreTime) {

				Debug.Log ("Melee");
				meleeCharge = 0;
				PlayerController.Instance().StartCoroutine("SubtractBlood", meleeDamage);
			}
		}



	}
}
