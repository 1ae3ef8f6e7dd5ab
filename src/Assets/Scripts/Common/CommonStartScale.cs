/*
 * Grows this object in from zero. After one frame and the delay, it multiplies the scale captured
 * in Awake by the curve's value until time reaches the curve's last key, then restores that scale.
 * timeMultiply sets the playback speed. The effect runs at Start and, when useOnEnable is set, on
 * each enable.
 */
using UnityEngine;
using System.Collections;

public class CommonStartScale : MonoBehaviour {

	public float delay = 0.5f;
	public AnimationCurve curve;
	public float timeMultiply;
	public float scaleMultiply;
	private Vector3 startScale;
	public bool useOnEnable;

	void Awake () {
		startScale = transform.localScale;
	}

	public IEnumerator Trigger () {

		yield return null;

		//set scale zero
		transform.localScale = Vector3.zero;

		//wait delay
		yield return new WaitForSeconds(delay);
		float t = 0;
		
		while (t < curve.keys[curve.keys.Length - 1].time) {
			
			float eval = curve.Evaluate(t);
			
			transform.localScale = new Vector3(startScale.x * eval, startScale.y * eval, startScale.z * eval);

			t += Time.deltaTime * timeMultiply;
			yield return null;
		}

		transform.localScale = startScale;

	}

	// Use this for initialization
	void Start () {

		StartCoroutine(Trigger());
	
	}

	void OnEnable () {

		if (useOnEnable)
			StartCoroutine(Trigger());

	}
}
