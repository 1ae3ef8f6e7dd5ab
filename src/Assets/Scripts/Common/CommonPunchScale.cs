/*
 * Trigger plays a scale punch. Each frame it adds the curve's value, times scaleMultiply, to the
 * scale captured in Awake, until time reaches the curve's last key; then it restores that scale.
 * For example, a value of 0.5 with scaleMultiply 2 grows a scale of 1 to 2.
 */
using UnityEngine;
using System.Collections;

public class CommonPunchScale : MonoBehaviour {

	public AnimationCurve punchAnim;
	public float timeMultiply = 1;
	public float scaleMultiply = 1;
	private Vector3 startScale;

	public bool onStart = false;

	void Awake () {
		startScale = transform.localScale;
	}

	public IEnumerator Trigger () {

		float t = 0;

		while (t < punchAnim.keys[punchAnim.keys.Length - 1].time) {

			float eval = punchAnim.Evaluate(t);

			transform.localScale = startScale + new Vector3(eval, eval, eval) * scaleMultiply;

			t += Time.deltaTime * timeMultiply;
			yield return null;
		}

		transform.localScale = startScale;
	}

	void Start () {

		if (onStart)
			StartCoroutine(Trigger());
	}
}
