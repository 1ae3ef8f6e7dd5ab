/*
 * Tracks named unlocks, saving each one in PlayerPrefs and keeping it as a pending request until a
 * scene asks for it. SetUnlocked saves the unlock's pref flag and writes each attached weapon's
 * index into the first free numbered weapon slot. CheckUnlocks then turns one pending request into
 * an unlocked state and returns its prompt. Start reloads the unlocked flags from the saved prefs.
 */
using UnityEngine;

public class UnlockController : MonoBehaviour
{
	private static UnlockController cont;

	[System.Serializable]
	public class Unlock
	{
		public string unlockName;
		public bool requestUnlock;
		public bool unlocked;
		public string prefName;
		public Transform promptOnUnlock;
		public WeaponController[] addWeaponsOnUnlock;
	}

	public Unlock [] unlocks;

	public static UnlockController Instance()
	{
		if (!cont) {
			cont = FindObjectOfType(typeof(UnlockController)) as UnlockController;
			if (!cont) {
				Debug.LogError ("No script found!");
				return null;
			}
		}
		return cont;
	}

	public void Reset()
	{
		foreach (Unlock unlock in unlocks) {
			unlock.requestUnlock = false;
			unlock.unlocked = false;
		}
	}

	string FindEmptyWeaponSlot(WeaponController wc)
	{

		// Scans slots 1 to 11 only. A stored 0, which is also what GetInt returns for an unset
		// key, marks a slot as free.
		for (int i = 1; i < 12; i ++) {
			//some number above nothing but not too large
			if(PlayerPrefs.GetInt("WEAPON_INDEX_"+i.ToString()) == 0 ) {
				return "WEAPON_INDEX_"+i.ToString();
			}
		}
		return string.Empty;// return actual string not a random pref
	}

	public void SetUnlocked(string unlock)
	{
		foreach (Unlock req in unlocks) {
			// Entries that are already unlocked are skipped, and the break below means only the
			// first matching locked entry is handled.
			if (req.unlockName == unlock && !req.unlocked) {
				req.requestUnlock = true;
				PlayerPrefs.SetInt(req.prefName, 1);

				//assign a spot for the weapon controller
				foreach (WeaponController wc in req.addWeaponsOnUnlock) {
					string slot = FindEmptyWeaponSlot(wc);
					// When all eleven slots are taken, the weapon is not given a slot.
					if(!string.IsNullOrEmpty(slot))
					{
						Debug.Log(slot+" is the found slot");
						PlayerPrefs.SetInt(slot,wc.weaponIndex);
					}
				}

				PlayerPrefs.Save();

				break;
			}
		}
	}

	public Transform CheckUnlocks()
	{
		// Only one pending unlock is consumed per call, so a caller gets at most one prompt each
		// time.
		foreach (Unlock unlock in unlocks) {
			if (unlock.requestUnlock && !unlock.unlocked) {
				unlock.unlocked = true;
				unlock.requestUnlock = false;
				return unlock.promptOnUnlock;
			}
		}
		return null;
	}

	void InitUnlocks()
	{
		foreach (Unlock unlock in unlocks) {
			if(PlayerPrefs.GetInt(unlock.prefName) == 1)
			{
				unlock.unlocked = true;
			}
		}
	}

	void Start()
	{
		InitUnlocks();
	}
}
