/*
 * Reverses the movement of each Enemy-tagged collider that enters this trigger.
 */
using UnityEngine;

public class AIChangeDirection : MonoBehaviour {

	public void OnTriggerEnter2D (Collider2D collider) {

		if (collider.tag == "Enemy") {

			collider.GetComponent<AIMove>().ChangeDirection();
		}
	}
}
