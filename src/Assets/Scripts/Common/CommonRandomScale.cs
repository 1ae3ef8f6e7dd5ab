/*
 * At Start, adds one random offset between -randomAmount and randomAmount to every scale axis.
 */
using UnityEngine;

public class CommonRandomScale : MonoBehaviour {

	public float randomAmount;

	void Start () {

		float scaleAmount = Random.Range(-randomAmount, randomAmount);

		//set the scale
		transform.localScale = new Vector3(transform.localScale.x + scaleAmount, transform.localScale.y + scaleAmount, transform.localScale.z + scaleAmount);

	}
}
