/*
 * Counts level time while the player is active and shows whole seconds on tmesh, so 12.9 seconds
 * shows as 12. ShowRecord stops the counter and shows the current time beside the record. Instance
 * returns null if the scene has none.
 */
using UnityEngine;

public class GameLevelTime : MonoBehaviour {
	//the single reference we use
	private static GameLevelTime cont;
	public static GameLevelTime Instance() {
		
		if(!cont) {
			cont = FindObjectOfType(typeof(GameLevelTime)) as GameLevelTime;
			
			if (!cont) {
				Debug.LogError("No script found!");
				return null;
			}
		}
		
		return cont;
	}

	public float ctime;
	public TextMesh tmesh;

	void FixedUpdate () {

		if (PlayerController.Instance().playerActive && !recordShowing) {
			
			ctime += Time.deltaTime;

			tmesh.text = "TIME: " + ((int)ctime);
		}
	}

	private bool recordShowing;
	public void ShowRecord (int record) {

		recordShowing = true;

		tmesh.text = "CURRENT TIME: " + ((int)ctime) + "\nLEVEL RECORD: " + record;

	}
}
