/*
 * Flips objectToSwitch between active and inactive forever, waiting one frame plus timeToWait
 * seconds before each flip.
 */
using UnityEngine;
using System.Collections;

public class EnvironmentTimedActivate : MonoBehaviour {
	
	public GameObject objectToSwitch;

	public float timeToWait = 2;

	void Start () {

		StartCoroutine (TimeChange());
	}

	IEnumerator TimeChange () {

		while (true) {

			yield return null;

			yield return new WaitForSeconds(timeToWait);

			if (!objectToSwitch.activeSelf) {
				objectToSwitch.SetActive (true);
			} else {
				objectToSwitch.SetActive (false);
			}
		}

	}
}
