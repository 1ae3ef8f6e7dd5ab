/*
 * Checks each physics step whether every required object is gone and, if the player is not dead,
 * ends the level once: stops the player, shows the completion objects, removes the hurry prompt,
 * saves completion flags to PlayerPrefs and unlocks the named level.
 */
using UnityEngine;

public class LevelController : MonoBehaviour 
{
	static LevelController cont;
	
	public string objective;
	private bool levelComplete;
	public GameObject[] levelCompleteActivate;
	
	// all objects that MUST be destroyed to complete the level, like switches and such
	public GameObject[] objectsMustBeDestroyed;
	
	// level to unlock
	public string unlockOnEnd;
	
	/// <summary>
	/// Caches the first instance found; if none exists it logs an error and returns null.
	/// </summary>
	public static LevelController Instance() 		
    {
		if(!cont) 			
        {	
			cont = GameObject.FindObjectOfType(typeof(LevelController)) as LevelController;			
			if(!cont) 			
            {
				Debug.LogError("No script found!");				
			}
		}		
		return cont;
	}
	
	void FixedUpdate()
	{
		if(!levelComplete)
		{
			// Destroyed objects compare equal to null, so c counts the survivors; an empty array
			// completes the level on the first step.
			int c = 0;
			foreach(GameObject go in objectsMustBeDestroyed)
			{
				if(go != null)
					c++;
			}
			
			if(c < 1 && !PlayerController.Instance().playerDead)
			{
				//all objectives destroyed, player won
				PlayerController.Instance().DeactivatePlayer();
				PlayerController.Instance().levelComplete.SetActive(true);
				foreach(GameObject go in levelCompleteActivate)
				{
					go.SetActive(true);
				}
				
				GameObject hurry = GameObject.Find("prompt_tex_hurry");
				if(hurry)
				{
					Destroy(hurry);
				}
				if(GlobalController.Instance().hardModeActive)
				{
					PlayerPrefs.SetInt("LEVEL_BEATEN_ON_MEGAHARD_"+Application.loadedLevelName,1);
					PlayerPrefs.Save();
				}
				
				PlayerPrefs.SetInt("LEVEL_COMPLETE_"+Application.loadedLevelName,1);
				PlayerPrefs.Save();
				if(!string.IsNullOrEmpty(unlockOnEnd))
				{
					UnlockController.Instance().SetUnlocked(unlockOnEnd);
				}
				// Set after all saves so this block runs only once.
				levelComplete = true;
			}
		}
	}
	
	void Start()
	{
		PlayerController.Instance().objectiveText.text = objective;
	}
}
