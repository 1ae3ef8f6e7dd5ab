using UnityEngine;
using System.Collections;

public class GuiAmmoCounterController : MonoBehaviour
{
	static GuiAmmoCounterController cont;
	
	public TextMesh leftArmCounter;
	public TextMesh rightArmCounter;
	public TextMesh leftLegCounter;
	public TextMesh rightLegCounter;	
	
	public static GuiAmmoCounterController Instance() 		
    {
		// The lookup result is cached. If none exists, this logs an error and returns null on
		// every call.
		if(!cont) 			
        {	
			cont = GameObject.FindObjectOfType(typeof(GuiAmmoCounterController)) as GuiAmmoCounterController;			
			if(!cont) 			
            {
				Debug.LogError("No script found!");				
			}
		}		
		return cont;
	}
	
	public void SetLeftArmCounter(int setTo)
	{
		// The counter is only switched on once it first receives a value.
		if(!leftArmCounter.gameObject.activeSelf)
			leftArmCounter.gameObject.SetActive(true);
		
		leftArmCounter.text = setTo.ToString();
	}
	
	public void SetRightArmCounter(int setTo)
	{
		if(!rightArmCounter.gameObject.activeSelf)
			rightArmCounter.gameObject.SetActive(true);
		
		rightArmCounter.text = setTo.ToString();
	}
	
	public void SetLeftLegCounter(int setTo)
	{
		if(!leftLegCounter.gameObject.activeSelf)
			leftLegCounter.gameObject.SetActive(true);
		
		leftLegCounter.text = setTo.ToString();
	}
	
	public void SetRightLegCounter(int setTo)
	{
		if(!rightLegCounter.gameObject.activeSelf)
			rightLegCounter.gameObject.SetActive(true);
		
		rightLegCounter.text = setTo.ToString();
	}
}

public class GuiCountup : MonoBehaviour 
{
	public bool bulletsFired;
	public bool bloodConsumed;
	
	TextMesh tm;
	int valueToCountTo;
	
	void Awake()
	{
		tm = GetComponent<TextMesh>();	
	}
	
	void Start()
	{
		if(bulletsFired)
			valueToCountTo = PlayerController.Instance().bulletsFired;  
		else if(bloodConsumed)
			valueToCountTo = PlayerController.Instance().bloodConsumed; 
		
		StartCoroutine(Countup());
	}
	
	IEnumerator Countup()
	{
		int c = 0;
		while(c < valueToCountTo)
		{
			// Large gaps close in steps of 50, then 10, then 5, then 1, so the count never passes
			// the target. For 1230: 0→250 by 50, 250→1130 by 10, 1130→1220 by 5, then single steps
			// to 1230.
			if(c < valueToCountTo-1000)
				c+= 50;

			else if(c < valueToCountTo-100)
				c+= 10;
			
			else if(c < valueToCountTo-10)
				c+= 5;
			
			else
				c += 1;
			
			tm.text = c.ToString();
			yield return new WaitForSeconds(0.02f);
		}
			
		// Also covers a target of zero or less, where the loop never runs.
		tm.text = valueToCountTo.ToString();
	}
	
}

public class GuiDisplayBloodLevel : MonoBehaviour 
{
	public CommonRendererFlash hurryPrompt;
	
	void Update () 
	{
		//get blood amount. blood goes from 0 to 100, so dividing it by one hundred gives the cutoff value
		renderer.material.SetFloat("_Cutoff",PlayerController.Instance().bloodLevel/100f);
		// Runs every frame while blood stays below 1. The playerActive check keeps KillPlayer from
		// being called once the player is no longer active.
		if(PlayerController.Instance().bloodLevel < 1)
		{
			//player is out of blood. stop flashing hurry prompt and kill
			hurryPrompt.allowFlash = false;
			if(PlayerController.Instance().playerActive)
				PlayerController.Instance().KillPlayer();
		}
		else if(PlayerController.Instance().bloodLevel < 30)
		{
			//getting low. allow flashing
			if(!hurryPrompt.allowFlash)
			{
				hurryPrompt.allowFlash = true;
			}
		}
		else if(hurryPrompt.allowFlash)
		{
			//player's health returned back above 30. stop flashing.
			hurryPrompt.allowFlash = false;
		}
	}
}
public class GuiLevelComplete : MonoBehaviour 
{
	void Start()
	{
		GuiAmmoCounterController.Instance().gameObject.SetActive(false);
		PlayerAimVector.Instance().gameObject.SetActive(false);
	}
}

public class GuiLevelCompleteCheckSaveTime : MonoBehaviour 
{
	public TextMesh textMesh;
	void Start()
	{
		int ctime = (int)GameLevelTime.Instance().ctime;
		int save = PlayerPrefs.GetInt("LEVEL_RECORD_"+Application.loadedLevelName);
		
		// GetInt returns 0 when no record is stored, so the first completion always counts as a
		// record.
		if(save == 0||ctime<save)
		{
			//set a new record!
			PlayerPrefs.SetInt("LEVEL_RECORD_"+Application.loadedLevelName,ctime);
			PlayerPrefs.Save();

			textMesh.text = "NEW TIME RECORD!";
			// Receives the previous record, which is 0 on a first completion.
			GameLevelTime.Instance().ShowRecord(save);
		}
		else
		{
			//a new record was not set
			textMesh.transform.localScale = new Vector3(0.06f,0.06f,0.06f);
			textMesh.text = "Current time record: "+save.ToString() + " seconds";
		}
	}
}

// Maintains a constant screen size for GUI elements regardless of resolution by syncing the scale to the camera aspect.
public class GuiMaintain : MonoBehaviour 
{
	Vector3 startScale;
	
	void Awake()
	{
		startScale = transform.localScale;	
	}
	
	void Update () 
	{
		// Scale follows the camera aspect minus 0.7. A 16:9 aspect (about 1.78) gives about 1.08,
		// and 4:3 (about 1.33) gives about 0.63.
		transform.localScale = new Vector3(1*(Camera.main.aspect - 0.7f),1*(Camera.main.aspect - 0.7f),1*(Camera.main.aspect - 0.7f));		
	}
}

// Places gui element on the hudCamera.
public class GuiPlace : MonoBehaviour 
{
	public Vector2 offset;
	public Camera hudCamera;

	void Update () 
	{
		// Offset is a fraction of the HUD camera's pixel size, so (0.5, 0.5) is the screen centre.
		// The element is placed 3.25 units in front of that camera.
		transform.position = hudCamera.ScreenToWorldPoint(new Vector3(hudCamera.pixelWidth*offset.x,hudCamera.pixelHeight*offset.y,3.25f));
	}
}

// Handles level intros and levelComplete screens.
public class GuiTransitionController : MonoBehaviour
{
	static GuiTransitionController cont;
	// where the intro starts
	public float startPosition;
	// where the intro moves to, then waits. This should be the 'home' position where all the text is. 
	public float endPosition;
	// How long the intro takes in seconds
	public float transitionTime = 2;
	
	//access this script easily
	public static GuiTransitionController Instance() 		
	{
		// if this variable doesn't point to anything
		if(!cont) 			
		{	
			//find the script anywhere
			cont = GameObject.FindObjectOfType(typeof(GuiTransitionController)) as GuiTransitionController;			
			//if no gameobject has the script attached
			if(!cont) 			
			{
				Debug.LogError("No script found!");	
				return null;
			}
		}
		return cont;
	}
	
	public IEnumerator Swipe()
	{
		// Finishes after about transitionTime seconds of frames. A transitionTime of 0 makes the
		// step infinite, so the loop ends after one frame.
		float trans = 0;
		// trans starts at 0 and rises to 1 over several seconds
		while (trans < 1)
		{
			//move object from point <start> to point <end> 
			transform.localPosition = new Vector3(Mathf.Lerp(startPosition,endPosition,trans),transform.localPosition.y,transform.localPosition.z);
			//We use Time.deltaTime because we want to move our Gui element at regular intervals.
			trans += Time.deltaTime/transitionTime;
			yield return null;
		}	
	}
}
