/*
 * Holds one limb slot on the attachment screen. The limb flags choose which WEAPON_INDEX_* key
 * Start reads and SavePref writes; if several are set, Start keeps the last one read and SavePref
 * writes all of them. Trigger moves a weapon between this limb and the cursor through
 * AttachmentController. It detaches when the limb has a weapon and the cursor is empty, and
 * attaches when the limb is empty and the cursor holds one. In any other case it does nothing.
 */
using UnityEngine;

public class AttachmentLimbConnection : MonoBehaviour {

	public bool leftArm;
	public bool rightArm;
	public bool leftLeg;
	public bool rightLeg;

	/// <summary>
	/// Weapon index currently on this limb; 0 means the limb is empty.
	/// </summary>
	public int currentWeapon;

	public Animator happyFace;

	public AudioClip detatchSound;
	public AudioClip attachSound;

	public ParticleSystem bloodFX;

	void Start () {
		if (leftArm)
			currentWeapon = PlayerPrefs.GetInt("WEAPON_INDEX_LEFTARM");
		if (rightArm)
			currentWeapon = PlayerPrefs.GetInt("WEAPON_INDEX_RIGHTARM");
		if (leftLeg)
			currentWeapon = PlayerPrefs.GetInt("WEAPON_INDEX_LEFTLEG");
		if (rightLeg)
			currentWeapon = PlayerPrefs.GetInt("WEAPON_INDEX_RIGHTLEG");
	}

	//called by a button or something
	public void Trigger () {

		//we have a weapon and our mouse does not
		if (currentWeapon != 0 && AttachmentController.Instance().currentPickup == null) {

			// Null marks the pickup as coming from a limb, so ForceDrop will not pass it to a menu
			// button.
			AttachmentController.Instance().lastButton = null;

			//set weapon to pick up
			AttachmentController.Instance().SetCurrentPickup (AttachmentController.Instance().FindWeaponController(currentWeapon), null);


			//set to nothing
			SavePref(0);
			currentWeapon = 0;

			//effects
			bloodFX.Play();
			// Runs after SavePref because the renderers read the saved PlayerPrefs, not
			// currentWeapon.
			AttachmentController.Instance().RefreshLimbRenderers();
			GetComponent<AudioSource>().clip = detatchSound;
			GetComponent<AudioSource>().Play();



		//no weapon and we have a pickup
		} else if (currentWeapon == 0 && AttachmentController.Instance().currentPickup != null) {

			currentWeapon = AttachmentController.Instance().currentPickup.weaponIndex;

			//set our preference
			SavePref(currentWeapon);

			//clear the attachmentcontroller
			AttachmentController.Instance().ClearPickup(null);

			//effects
			AttachmentController.Instance().RefreshLimbRenderers();
			bloodFX.Play();
			// The parent must carry a CommonPunchScale, whose Trigger coroutine is started by
			// name.
			transform.parent.GetComponent<CommonPunchScale>().StartCoroutine("Trigger");
			happyFace.SetTrigger("GoHappy");
			GetComponent<AudioSource>().clip = attachSound;
			GetComponent<AudioSource>().Play();

		}
	}

	/// <summary>
	/// Writes saveTo under the key of every limb flag that is set, then flushes PlayerPrefs to
	/// disk.
	/// </summary>
	public void SavePref(int saveTo) {
		
		if (leftArm) {
			PlayerPrefs.SetInt("WEAPON_INDEX_LEFTARM", saveTo);
		}
		if (rightArm) {
			PlayerPrefs.SetInt("WEAPON_INDEX_RIGHTARM", saveTo);
		}
		if (leftLeg) {
			PlayerPrefs.SetInt("WEAPON_INDEX_LEFTLEG", saveTo);
		}
		if (rightLeg) {
			PlayerPrefs.SetInt("WEAPON_INDEX_RIGHTLEG", saveTo);
		}
		
		PlayerPrefs.Save();
	}
}
