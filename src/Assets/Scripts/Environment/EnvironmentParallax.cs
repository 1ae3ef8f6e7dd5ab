/*
 * Offsets this object by parallax times the camera's movement since Awake. For example, parallax
 * 0.25 moves it a quarter of the camera's distance, in the same direction.
 */
using UnityEngine;

public class EnvironmentParallax : MonoBehaviour {
	
	private Vector3 startPos;
	private Vector3 transStartPos;
	public float parallax = 0.25f;

	void Awake () {
		startPos = Camera.main.transform.position;
		transStartPos = transform.position;
	}
	
	void FixedUpdate () {

		transform.position = transStartPos - (startPos - Camera.main.transform.position) * parallax;

	}
}
