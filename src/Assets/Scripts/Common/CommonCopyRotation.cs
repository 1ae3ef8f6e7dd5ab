/*
 * Each physics step copies the selected Euler axes from copy onto this transform and leaves the
 * unselected axes unchanged.
 */
using UnityEngine;

public class CommonCopyRotation : MonoBehaviour {

	public Transform copy;
	public bool x, y, z;

	void FixedUpdate () {

		if (x)
			transform.eulerAngles = new Vector3(copy.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z);
		if (y)
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, copy.eulerAngles.y, transform.eulerAngles.z);
		if (z)
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, copy.eulerAngles.z);
	}
}
