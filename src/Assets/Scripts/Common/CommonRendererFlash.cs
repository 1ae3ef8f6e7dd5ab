/*
 * Blinks this object by toggling its renderer or, when isText is set, by setting its TextMesh
 * alpha to 1 or 0. While allowFlash is set, the Flash loop shows the object for flashTime seconds
 * and hides it for flashOffTime seconds. Otherwise it keeps the object hidden and checks the flag
 * again every frame.
 */
using UnityEngine;
using System.Collections;

public class CommonRendererFlash : MonoBehaviour {

	public bool allowFlash;
	public float flashTime = 2;
	public float flashOffTime = 1;
	public bool isText;

	void Start () {

		StartCoroutine(Flash());
	}

	IEnumerator Flash () {

		while (true) {

			if (allowFlash) {
				FlashOn();
				yield return new WaitForSeconds(flashTime);
				FlashOff();
				yield return new WaitForSeconds(flashOffTime);
			} else {
				FlashOff();
			}

			yield return null;
		}

	}

	void FlashOn () {
		if (!isText) {
			renderer.enabled = true;
		} else {
			TextMesh t = GetComponent<TextMesh>();
			t.color = new Color(t.color.r, t.color.g, t.color.b, 1);
		}
	}

	void FlashOff () {
		if (!isText) {
			renderer.enabled = false;
		} else {
			TextMesh t = GetComponent<TextMesh>();
			t.color = new Color(t.color.r, t.color.g, t.color.b, 0);
		}
	}
}
