/*
 * One second after Start, plays the transition swipe, then loads the loadLevel scene 0.4 seconds
 * after that.
 */
using UnityEngine;
using System.Collections;

public class CommonLoadLevel : MonoBehaviour {

	public string loadLevel = "mainMenu";

	void Start () {
		StartCoroutine ("StartLoad");
	}

	IEnumerator StartLoad () {
		yield return new WaitForSeconds(1);
		GuiTransitionController.Instance().StartCoroutine("Swipe");
		yield return new WaitForSeconds(0.4f);
		Application.LoadLevel(loadLevel);
	}
}
