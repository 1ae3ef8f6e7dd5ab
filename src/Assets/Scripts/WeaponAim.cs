/*
 * Turns this weapon to follow the player's aim and lets it fire while the aim's z angle stays
 * strictly between rotLow and rotHigh. Otherwise, or while the player is inactive, it releases
 * fire and eases back toward its starting rotation.
 */
using UnityEngine;

public class WeaponAim : MonoBehaviour {

	public float rotLow;
	public float rotHigh;
	float startingRotation;

	public WeaponFire fire;

	void Awake()
	{
		startingRotation = transform.localEulerAngles.z;
	}

	void Update () {

		if (PlayerController.Instance().playerActive) {
						if (PlayerAimVector.Instance ().transform.localEulerAngles.z > rotLow) {
								if (PlayerAimVector.Instance ().transform.localEulerAngles.z < rotHigh) {
										transform.localEulerAngles = PlayerAimVector.Instance ().transform.localEulerAngles;
										fire.CheckFire ();
								} else {
										ResolveRotation ();
								}
						} else {
								ResolveRotation ();
						}
				} else {
						ResolveRotation ();
				}
	}

	void ResolveRotation()
	{
		fire.ReleaseFire ();
		// Moves 5 × deltaTime of the remaining angle each frame, for example about 8% at 60 fps,
		// taking the shorter way around.
		float newZ = Mathf.LerpAngle (transform.localEulerAngles.z, startingRotation, Time.deltaTime * 5.0f);
		transform.localEulerAngles = new Vector3 (transform.localEulerAngles.x, transform.localEulerAngles.y, newZ);
	}


}
