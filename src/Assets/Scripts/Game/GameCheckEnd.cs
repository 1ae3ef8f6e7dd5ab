/*
 * Loads worldComplete the first time every PlayerPrefs key in checkLevels equals 1. It also sets
 * SHOW_END, so later Starts skip the check while that pref stays set. An empty checkLevels passes
 * at once.
 */
using UnityEngine;

public class GameCheckEnd : MonoBehaviour {

	//array of level tags to check to end the game
	public string[] checkLevels;

    void Start()
    {
        if (PlayerPrefs.GetInt("SHOW_END") == 0)
        {


            int check = 0;

            foreach (string p in checkLevels)
            {

                if (PlayerPrefs.GetInt(p) == 1)
                {

                    check++;

                }
            }

            if (check == checkLevels.Length)
            {
                PlayerPrefs.SetInt("SHOW_END", 1);
                PlayerPrefs.Save();
                Application.LoadLevel("worldComplete");
            }
        }
    }
}
