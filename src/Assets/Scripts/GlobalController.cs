/*
 * Scene singleton that persists across loads and holds the full weapon list that
 * FindWeaponController searches. On Start it wipes PlayerPrefs when deletePrefs is set. On a first
 * run, when GAME_STARTED_BEFORE is still 0, it gives both legs weapon index 1 and sets that flag.
 * hardModeActive is a plain flag switched by the two public methods.
 */
using UnityEngine;

public class GlobalController : MonoBehaviour {

	//the single reference we use
	private static GlobalController cont;
	public static GlobalController Instance() {

		if(!cont) {
			cont = FindObjectOfType(typeof(GlobalController)) as GlobalController;

			if (!cont) {
				Debug.LogError("No script found!");
				return null;
			}
		}

		return cont;
	}

	//our huge array of weapons in the game, defined in inspector
	public WeaponController[] allWeapons;

	private int weaponIndexLeftArm;
	private int weaponIndexRightArm;
	private int weaponIndexLeftLeg;
	private int weaponIndexRightLeg;



	public bool deletePrefs;
	public bool hardModeActive;

	void Start () {

		DontDestroyOnLoad(gameObject);

		if (deletePrefs) {
			PlayerPrefs.DeleteAll();
			PlayerPrefs.Save();
		}
		if (PlayerPrefs.GetInt("GAME_STARTED_BEFORE") == 0) {
			PlayerPrefs.SetInt("WEAPON_INDEX_LEFTLEG", 1);
			PlayerPrefs.SetInt("WEAPON_INDEX_RIGHTLEG", 1);
			PlayerPrefs.SetInt("GAME_STARTED_BEFORE", 1);
			Debug.Log("legs set");
			PlayerPrefs.Save();
		}
	}

	public void ActivateHardMode () {
		hardModeActive = true;
	}

	public void DeactivateHardMode () {
		hardModeActive = false;
	}
}
