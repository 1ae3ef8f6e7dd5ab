/*
 * At start, asks the unlock controller for one pending unlock. If there is one, it spawns that
 * prompt and waits until the prompt deactivates before enabling activateOnceComplete. Otherwise it
 * enables it at once.
 */
using UnityEngine;
using System.Collections;

public class UnlockQueryForRequests : MonoBehaviour {

	public GameObject activateOnceComplete;
	Transform prompt;

	// Use this for initialization
	void Start () {
		//ask unlock controller if unlock requests
		Transform req = UnlockController.Instance().CheckUnlocks();

		if(req != null)
		{
			prompt = Instantiate(req, new Vector3(0.0f, 0.0f, 10.0f), Quaternion.identity) as Transform;
			StartCoroutine(WaitForPromptToGoAway());

		}
		else
		{
			activateOnceComplete.SetActive(true);
		}
	}

	IEnumerator WaitForPromptToGoAway()
	{
		while (prompt.gameObject.activeSelf) {
			yield return null;
		}

		yield return null;
		activateOnceComplete.SetActive (true);
	}
}
