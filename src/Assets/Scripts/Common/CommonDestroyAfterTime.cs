/*
 * Destroys this object destroyTime seconds after Start, measured in scaled time through
 * WaitForSeconds.
 */
using UnityEngine;
using System.Collections;

public class CommonDestroyAfterTime : MonoBehaviour {

	public float destroyTime = 0.5f;

	void Start () {

		StartCoroutine (WaitTime());
	}

	IEnumerator WaitTime () {

		yield return new WaitForSeconds(destroyTime);

		Destroy(transform.gameObject);
	}

}
