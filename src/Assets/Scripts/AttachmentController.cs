/*
 * Drives the weapon attachment screen. It remembers which weapon the cursor is carrying in
 * currentPickup and which menu button it came from. It also draws each limb's attached weapon from
 * the saved WEAPON_INDEX_* PlayerPrefs. SetCurrentPickup and ClearPickup change the carried weapon
 * and the cursor sprite. RefreshLimbRenderers has to run after any limb's saved index changes so
 * the outlines match the prefs. Other scripts reach it through the static Instance lookup.
 */
using UnityEngine;

public class AttachmentController : MonoBehaviour {

	//the single reference we use
	private static AttachmentController cont;
	/// <summary>
	/// Caches the first AttachmentController found in the scene. If none exists, it logs an error
	/// and returns the still-empty reference.
	/// </summary>
	public static AttachmentController Instance() {
		
		if(!cont) {
			cont = FindObjectOfType(typeof(AttachmentController)) as AttachmentController;
			
			if (!cont) {
				Debug.LogError("No script found!");
			}
		}
		
		return cont;
	}

	public SpriteRenderer mouseDisplay;
	public WeaponController currentPickup;
	/// <summary>
	/// The menu button the current pickup came from, or null when the pickup was taken from a limb;
	/// ForceDrop acts only while this is set.
	/// </summary>
	public MenuWeaponButton lastButton;

	//outline sprites on various parts of the body
	public Sprite nullSprite;
	public SpriteRenderer rendererLeftArm;
	public SpriteRenderer rendererRightArm;
	public SpriteRenderer rendererLeftLeg;
	public SpriteRenderer rendererRightLeg;


	public GameObject arrows;

	/// <summary>
	/// Does a linear search of GlobalController's weapon list by weaponIndex and returns the first
	/// match. It returns null when no weapon has that index, which RefreshLimbRenderers then draws
	/// as an empty limb.
	/// </summary>
	public WeaponController FindWeaponController (int ind) {

		foreach (WeaponController wc in GlobalController.Instance().allWeapons) {

			if (wc.weaponIndex == ind) {

				return wc;
			}
		}

		return null;
	}

	/// <summary>
	/// Hands the carried weapon back to the button it was picked from; when the pickup came from a
	/// limb, lastButton is null and nothing happens.
	/// </summary>
	public void ForceDrop () {

		if (currentPickup != null && lastButton != null) {

			lastButton.ForceDrop (currentPickup.weaponIndex);
		}


	}
	
	/// <summary>
	/// set must not be null, because its icon is read straight away for the cursor sprite.
	/// </summary>
	public void SetCurrentPickup (WeaponController set, MenuWeaponButton sender) {

		arrows.SetActive (true);

		currentPickup = set;

		mouseDisplay.sprite = set.icon;

		lastButton = sender;
	}

	public void ClearPickup (MenuWeaponButton sender) {

		arrows.SetActive(false);

		currentPickup = null;

		mouseDisplay.sprite = nullSprite;

		lastButton = sender;
	}

	public void RefreshLimbRenderers () {
		
		Debug.Log("Refreshing Limbs");

		// PlayerPrefs.GetInt returns 0 for a key that was never saved, so an unsaved limb looks up
		// index 0.
		WeaponController leftArm = FindWeaponController(PlayerPrefs.GetInt("WEAPON_INDEX_LEFTARM"));
		WeaponController rightArm = FindWeaponController(PlayerPrefs.GetInt("WEAPON_INDEX_RIGHTARM"));
		WeaponController leftLeg = FindWeaponController(PlayerPrefs.GetInt("WEAPON_INDEX_LEFTLEG"));
		WeaponController rightLeg = FindWeaponController(PlayerPrefs.GetInt("WEAPON_INDEX_RIGHTLEG"));

		// A null weapon shows the blank sprite. Otherwise the weapon's attachment sprite is drawn,
		// scaled evenly on all three axes by attachmentVisualScale.
		if (leftArm) {

			rendererLeftArm.sprite = leftArm.attachmentVisual;
			rendererLeftArm.transform.localScale = new Vector3(leftArm.attachmentVisualScale,
			                                                   leftArm.attachmentVisualScale,
			                                                   leftArm.attachmentVisualScale);



		} else {

			rendererLeftArm.sprite = nullSprite;

		}

		if (rightArm) {
			
			rendererRightArm.sprite = rightArm.attachmentVisual;
			rendererRightArm.transform.localScale = new Vector3(rightArm.attachmentVisualScale, 
			                                                    rightArm.attachmentVisualScale,
			                                                    rightArm.attachmentVisualScale);
			
			
			
		} else {
			
			rendererRightArm.sprite = nullSprite;
			
		}
		
		if (leftLeg) {
			
			rendererLeftLeg.sprite = leftLeg.attachmentVisual;
			rendererLeftLeg.transform.localScale = new Vector3(leftLeg.attachmentVisualScale,
			                                                   leftLeg.attachmentVisualScale,
			                                                   leftLeg.attachmentVisualScale);
			
			
			
		} else {
			
			rendererLeftLeg.sprite = nullSprite;
			
		}
		
		if (rightLeg) {
			
			rendererRightLeg.sprite = rightLeg.attachmentVisual;
			rendererRightLeg.transform.localScale = new Vector3(rightLeg.attachmentVisualScale, 
			                                                    rightLeg.attachmentVisualScale,
			                                                    rightLeg.attachmentVisualScale);
			
			
			
		} else {
			
			rendererRightLeg.sprite = nullSprite;
			
		}
	}

	/// <summary>
	/// Draws the saved loadout once when the scene starts.
	/// </summary>
	void Start () {
		
		RefreshLimbRenderers();
	}
}
