/*
 * Adds shakeCamera to the shared camera shake amount once at Start.
 */
using UnityEngine;

public class CommonShakeCamera : MonoBehaviour {

	public float shakeCamera;

	void Start () {

		PlayerCameraShake.Instance().shakeAmount += shakeCamera;
	}
}
