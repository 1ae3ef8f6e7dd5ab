/*
 * Trigger logs a message and quits; Application.Quit has no effect in the editor.
 */
using UnityEngine;

public class GameExit : MonoBehaviour {
	
	public void Trigger () {

		Debug.Log ("EXITING");
		Application.Quit();
	}
}
