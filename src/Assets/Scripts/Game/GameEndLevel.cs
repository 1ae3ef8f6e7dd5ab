/*
 * Trigger ends the level: while the player is active, it hides the listed renderers and objects,
 * marks the player inactive, plays the swipe and loads levelSelect.
 */
using UnityEngine;
using System.Collections;

public class GameEndLevel : MonoBehaviour {
	
	public IEnumerator Trigger () {

		if (PlayerController.Instance().playerActive) { 

			foreach (SpriteRenderer r in disableRenderers) {
				r.enabled = false;
			}

			foreach (GameObject g in disable) {
				g.SetActive(false);
			}
			
			// Restored before waiting, because WaitForSeconds uses scaled time and a timeScale of
			// zero would never finish the wait.
			Time.timeScale = 1;
			
			PlayerController.Instance().playerActive = false;
			
			GuiTransitionController.Instance().StartCoroutine("Swipe");
			yield return new WaitForSeconds(0.4f);
			Application.LoadLevel("levelSelect");
		}
	}

	public SpriteRenderer[] disableRenderers;
	public GameObject[] disable;
}
