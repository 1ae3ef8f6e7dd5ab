using UnityEngine;

public class CutscenePlay : MonoBehaviour {

	//PlayerPref key for indicating we've seen the cutscene
	public string cutsceneTag;

	/// <summary>
	/// Marks the cutscene as seen as soon as it starts, not when it finishes.
	/// </summary>
	void Start () {

		PlayerPrefs.SetInt(cutsceneTag, 1);
		PlayerPrefs.Save();
	}
}
