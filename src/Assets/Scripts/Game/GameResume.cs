/*
 * Restores normal time scale and deactivates this object's parent.
 */
using UnityEngine;

public class GameResume : MonoBehaviour {

	public void Trigger () {

		Time.timeScale = 1;

		//disable parent object
		transform.parent.gameObject.SetActive(false);
	}
}
