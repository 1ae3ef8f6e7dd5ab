using UnityEngine;

public class GameEraseSaves : MonoBehaviour {

    //text we'll use
    public TextMesh prompt;

    private bool inPrompt;
    private bool used;

    //called on click
    public void Trigger()
    {
        // The first click only asks, the second click erases, and any later click just shows a
        // message.
        if (!used)
        {
            //activate prompt
            if (!inPrompt)
            {
                inPrompt = true;
                prompt.text = "ARE YOU SURE?";
            } else
            {
                //don't allow erase again
                used = true;
                
                //erase all prefs
                PlayerPrefs.DeleteAll();
                // After DeleteAll the check below always reads 0, so the first-run defaults are
                // written again.
                PlayerPrefs.Save();
                
                //let the player know
                prompt.text = "DONE!";

                //unlock controller should find itself
                if (PlayerPrefs.GetInt("GAME_STARTED_BEFORE") == 0)
                {
                    UnlockController.Instance().Reset();
                
                    //set default upon first erase
                    PlayerPrefs.SetInt("WEAPON_INDEX_LEFTLEG", 1);
                    PlayerPrefs.SetInt("WEAPON_INDEX_RIGHTLEG", 1);
                    PlayerPrefs.SetInt("GAME_STARTED_BEFORE", 1);
                    Debug.Log("legs set");
                    PlayerPrefs.Save();
                }
            }
        } else
        {
            prompt.text = "STOP THAT...";
        }
    }
}
