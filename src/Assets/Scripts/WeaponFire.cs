/*
 * Spawns one weapon under gunSpawnPoint for a body slot and routes fire input and ammo display for
 * it. Start chooses the weapon prefab. It uses testWeapon when there is no global controller;
 * otherwise it uses the global weapon whose index matches the PlayerPrefs value for each slot flag
 * that is set. WeaponAim calls CheckFire and ReleaseFire, and Update sends the ammo count to the
 * matching GUI counter every frame.
 */
using UnityEngine;

public class WeaponFire : MonoBehaviour {

	public Transform gunSpawnPoint;
	[HideInInspector]
	public Transform instanceWeapon;
	public Transform testWeapon;
	public Transform spawnedWeapon;
	public bool leftArm;
	public bool rightArm;
	public bool leftLeg;
	public bool rightLeg;

	public Transform FindWeaponController(int ind)
	{
		// Returns the first weapon with a matching index, or null if none matches, for example
		// when the slot holds the unset default of 0 and no weapon has index 0.
		foreach (WeaponController wc in GlobalController.Instance().allWeapons) {
			if(wc.weaponIndex == ind)
			{
				return wc.transform;
			}
		}
		return null;
	}


	void Start()
	{
		if (GlobalController.Instance () == null) {
			instanceWeapon = testWeapon;
				}
		else {
			// The slot checks run in order, so if several flags are set, the last one that is set
			// decides the weapon, with right leg taking priority.
			if (leftArm) {
				instanceWeapon = FindWeaponController (PlayerPrefs.GetInt ("WEAPON_INDEX_LEFTARM"));
			}
			if (rightArm) {
				instanceWeapon = FindWeaponController (PlayerPrefs.GetInt ("WEAPON_INDEX_RIGHTARM"));
			}
			if (leftLeg) {
				instanceWeapon = FindWeaponController (PlayerPrefs.GetInt ("WEAPON_INDEX_LEFTLEG"));
			}
			if (rightLeg) {
				instanceWeapon = FindWeaponController (PlayerPrefs.GetInt ("WEAPON_INDEX_RIGHTLEG"));
			}
				}


		// When no weapon was found, spawnedWeapon stays empty, and CheckFire, ReleaseFire and
		// Update test for that before they use it.
		if (instanceWeapon) {

			spawnedWeapon = Instantiate(instanceWeapon, Vector3.zero, Quaternion.identity) as Transform;
			spawnedWeapon.parent = gunSpawnPoint;
			spawnedWeapon.localPosition = Vector3.zero;
			spawnedWeapon.localEulerAngles = Vector3.zero;

		}
	}

	public void CheckFire () {
		// The weapon fires for every frame the left mouse button is held, and WeaponController's
		// cooldown limits the actual shot rate.
		if (Input.GetMouseButton (0) && spawnedWeapon) {
			spawnedWeapon.GetComponent<WeaponController>().Fire();
		} 
	}

	public void ReleaseFire()
	{
		if (spawnedWeapon) {
						spawnedWeapon.GetComponent<WeaponController> ().Stop ();
		}
	}

	public int GetAmmo()
	{
		if (spawnedWeapon.GetComponent<WeaponController> ()) {
						return spawnedWeapon.GetComponent<WeaponController> ().ammo;
				}
		
		return 0;
	}

	void Update()
	{
		// set ammo count for arms
		if (leftArm && spawnedWeapon) {
			GuiAmmoCounterController.Instance().SetLeftArmCounter(GetAmmo());
				}
		if (rightArm && spawnedWeapon) {
			GuiAmmoCounterController.Instance().SetRightArmCounter(GetAmmo());
				}
		if (leftLeg && spawnedWeapon) {
			GuiAmmoCounterController.Instance().SetLeftLegCounter(GetAmmo());
				}
		if (rightLeg && spawnedWeapon) {
			GuiAmmoCounterController.Instance().SetRightLegCounter(GetAmmo());
				}
	}
}
