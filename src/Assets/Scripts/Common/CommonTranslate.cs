/*
 * Moves by translationVector units per second along local axes each physics step.
 */
using UnityEngine;

public class CommonTranslate : MonoBehaviour {

	public Vector3 translationVector;
	
	void FixedUpdate () {

		transform.Translate (translationVector * Time.deltaTime);
	}
}
