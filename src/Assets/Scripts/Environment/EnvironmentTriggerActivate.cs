/*
 * Activates the activate object when any collider enters this trigger.
 */
using UnityEngine;

public class EnvironmentTriggerActivate : MonoBehaviour {

	public GameObject activate;

	void OnTriggerEnter2D(Collider2D col) {
		activate.SetActive(true);
	}
}
