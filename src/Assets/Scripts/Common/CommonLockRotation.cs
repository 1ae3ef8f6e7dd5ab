/*
 * Resets this object's rotation to zero every physics step.
 */
using UnityEngine;

public class CommonLockRotation : MonoBehaviour {
	
	void FixedUpdate () {

		transform.eulerAngles = Vector3.zero;

	}
}
