/*
 * Sets this object's TextMesh once at start to show whether the global hard mode is active.
 */
using UnityEngine;

public class PlayerShowDifficulty : MonoBehaviour
{
	void Start()
	{
		if (GlobalController.Instance().hardModeActive) {
			GetComponent<TextMesh>().text = "DIFFICULTY: HARDMODE";
			
		}
		else {
			GetComponent<TextMesh>().text = "DIFFICULTY: REGULAR JOE";
        }
	}
}
