using UnityEngine;
using System.Collections;
 

public class MenuCheckAttachmentTutorial : MonoBehaviour 
{
	public GameObject tut;

	//if player has never seen the attachment tutorial, activate it
	void Start()
	{
		// GetInt returns 0 for a key that was never set, so a fresh profile sees the tutorial
		// exactly once.
		if(PlayerPrefs.GetInt("USED_ATTACHMENT_TUTORIAL") == 0)
		{
			// show TUT
			tut.SetActive(true);
			
			// set used tutorial so that this doesn't pop up ever again
			PlayerPrefs.SetInt("USED_ATTACHMENT_TUTORIAL", 1);
			// Saving right away keeps the flag even if the game quits before PlayerPrefs would
			// otherwise be written.
			PlayerPrefs.Save();
		}
	}
}

public class MenuClickTrigger : MonoBehaviour 
{
	public MonoBehaviour[] trigger;
	public bool isWeaponButton;
	public bool canUseIfTutorialActive;
	
	AttachmentController attachmentController;
	
	bool allow = true;
	
	
	void Start()
	{
		attachmentController = GameObject.FindObjectOfType(typeof(AttachmentController)) as AttachmentController;
	}
	
	IEnumerator DelayReuse()
	{
		// Blocks further clicks for 0.25 seconds, so a fast double click cannot start the triggers
		// twice.
		allow = false;
		yield return new WaitForSeconds(0.25f);
		allow = true;
	}
	//if clicked, start triggers
	void OnMouseDown()
	{
		if(allow)
		{
			// Any object tagged TutorialPrompt disables this button unless canUseIfTutorialActive
			// is set.
			if(canUseIfTutorialActive||GameObject.FindGameObjectsWithTag("TutorialPrompt").Length == 0)
			{
				// While a weapon is being carried, only weapon buttons respond, so the carried
				// weapon can be dropped on a slot. With no AttachmentController in the scene every
				// button works.
				if(!attachmentController || attachmentController.currentPickup == null || isWeaponButton)
				{
					foreach(MonoBehaviour mb in trigger)
					{
						// Targets are started by method name, so each one needs a member called
						// Trigger.
						mb.StartCoroutine("Trigger");
					}
					StartCoroutine(DelayReuse());
				}
			}
		}
	}
}

public class MenuMouseOverEnlarge : MonoBehaviour 
{
	// settings
	public float enlargeBy = 2.0f;
	public float delayStart = 0.5f;
	// things to trigger on mouse over
	public MonoBehaviour[] triggerWhenMouseOver;
	
	Vector3 startScale;
	bool mouseOver;
	
	float startTime;

	void Awake()
	{
		// remember the starting scale
		startScale = transform.localScale;
	}
	
	void OnMouseOver()
	{
		// OnMouseOver fires every frame while hovered. The flag runs the MouseOver triggers once
		// per hover, and OnMouseExit re-arms it.
		if(!mouseOver)
		{
			mouseOver = true;
			foreach(MonoBehaviour mb in triggerWhenMouseOver)
			{
				mb.StartCoroutine("MouseOver");
			}
		}
	}
	
	void Start()
	{
		startTime = Time.time;
	}
	
	void OnMouseExit()
	{
		mouseOver = false;	
	}
	
	void FixedUpdate()
	{
		
		// For the first delayStart seconds after Start the scale is left alone.
		if(Time.time - startTime > delayStart)
		{
			//enlarge
			if(mouseOver)
			{
				// The target adds enlargeBy to every axis rather than multiplying: a scale of 1
				// with enlargeBy 2 heads toward 3. Each step closes 10*deltaTime of the gap, which
				// is 20% at a 0.02 s step.
				transform.localScale = new Vector3(Mathf.Lerp(transform.localScale.x,startScale.x+enlargeBy,10*Time.deltaTime),Mathf.Lerp(transform.localScale.y,startScale.y+enlargeBy,10*Time.deltaTime),Mathf.Lerp(transform.localScale.z,startScale.z+enlargeBy,10*Time.deltaTime));
			}
			//shrink
			else
			{
				transform.localScale = new Vector3(Mathf.Lerp(transform.localScale.x,startScale.x,10*Time.deltaTime),Mathf.Lerp(transform.localScale.y,startScale.y,10*Time.deltaTime),Mathf.Lerp(transform.localScale.z,startScale.z,10*Time.deltaTime));
			}
		}
	}
}

public class MenuPickedUpWeapon : MonoBehaviour 
{
	void Update () 
	{
		Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // Only x and y follow the cursor. The depth is pinned at -7.
        transform.position = new Vector3(ray.origin.x,ray.origin.y,-7);
		if(Input.GetMouseButtonDown(1))
		{
			AttachmentController.Instance().ForceDrop();
		}
	}
}

public class MenuPrepLevel : MonoBehaviour 
{
	// replay the current level instead?
	public bool replayCurrent;
	
	// level name
	public string levelName;
	// eg. level_02_06
	public string prefix; 
	// eg. level name
	public string levelNiceName;
	// complete?
	public Renderer completeRenderer;
	// list the name
	public TextMesh descriptionTextMesh;
	public TextMesh bestTimeTextMesh;
	public TextMesh beatenSkill;
	
	public bool checkSaves = true;
	//activate the level with a save so the player can see
	//when viewing the level list
	void Start () 
	{
		if(checkSaves)
		{
			// A level never completed reads 0, so its complete marker is switched off.
			if(PlayerPrefs.GetInt("LEVEL_COMPLETE_"+levelName) == 1)
			{
				completeRenderer.enabled = true;
			}
			else if(completeRenderer.enabled)
			{
				completeRenderer.enabled = false;
			}
		}
	}
	//play the transition, then load the level
	public IEnumerator Trigger()
	{
		GuiTransitionController.Instance().StartCoroutine("Swipe");
		// The 0.4 second wait lets the swipe play before the scene load replaces everything.
		yield return new WaitForSeconds(0.4f);
		if(!replayCurrent)
			Application.LoadLevel(levelName);
		else
			Application.LoadLevel(Application.loadedLevelName);
	}
	
	public void MouseOver()
	{
		if(descriptionTextMesh)
		{
			descriptionTextMesh.text = prefix +": "+levelNiceName;
		}
		if(bestTimeTextMesh)
		{
			// A level with no saved record reads 0 and shows as 0 seconds.
			bestTimeTextMesh.text = "LEVEL BEST TIME: "+PlayerPrefs.GetInt("LEVEL_RECORD_"+levelName)+" SECONDS";
		}
		if(beatenSkill)
		{
			//check if beaten on megahard
			if(PlayerPrefs.GetInt("LEVEL_BEATEN_ON_MEGAHARD_"+levelName) == 1)
			{
				beatenSkill.text = "BEATEN ON MEGAHARD!";
			}
			else
			{
				beatenSkill.text = string.Empty; //clear, so it has no text
			}
		}
	}
}

public class MenuPromptRemove : MonoBehaviour 
{
	public GameObject prompt;
	
	//scale of the prompt before it shrinks away
	Vector3 startScale;
	public bool transition = true;
	
	void Awake()
	{
		// Captured in Awake so the shrink always starts from the scale the prompt had before any
		// Trigger.
		startScale = prompt.transform.localScale;
	}

	public IEnumerator Trigger()
	{
		//play the transition first then continue to play the animation
		if(transition)
		{
			GuiTransitionController.Instance().StartCoroutine("Swipe");
			yield return new WaitForSeconds(0.3f);
		}
		float t = 0;
		while(t<1)
		{
			//scale the object down over x seconds.
			prompt.transform.localScale = new Vector3(Mathf.Lerp(startScale.x,0,t),Mathf.Lerp(startScale.y,0,t),Mathf.Lerp(startScale.z,0,t));
			// t grows by 8 per second, so the shrink lasts about 0.125 s. The loop exits before t
			// reaches 1, and SetActive hides whatever small scale remains.
			t+= Time.deltaTime * 8;
			yield return null;
		}
		
		//scale done, hide the prompt
		prompt.SetActive(false);
	}
}

public class MenuTriggerIfLevelUnlocked : MonoBehaviour 
{
	//starts the trigger scripts only if the required level (or any of the listed levels) has been completed
	public MonoBehaviour[] trigger;
	public Renderer lockRenderer;
	public string[] requireAnyOfTheseLevelsUnlocked;
	public string requireLevelUnlocked = "level_01_01";
	bool locked = true;

	//check if it's really unlocked
	void Start()
	{
		// With an empty list only requireLevelUnlocked is checked. Otherwise any single completed
		// level in the list unlocks, and requireLevelUnlocked is ignored.
		if(requireAnyOfTheseLevelsUnlocked.Length == 0)
		{
			if (PlayerPrefs.GetInt("LEVEL_COMPLETE_" + requireLevelUnlocked) == 1)
			{
				//unlock
				lockRenderer.enabled = false;
				locked = false;
			}
			else
			{
				//lock
				lockRenderer.enabled = true;
				locked = true;
			}
		}
		else
		{
			int x = 0;
			foreach(string level in requireAnyOfTheseLevelsUnlocked)
			{
				if (PlayerPrefs.GetInt("LEVEL_COMPLETE_" + level) == 1)
				{
					x++;
				}
			}
			
			if (x != 0)
			{
				//unlock
				lockRenderer.enabled = false;
				locked = false;
			}
			else
			{
				//lock
				lockRenderer.enabled = true;
				locked = true;
			}	
		}
	}
	
	public void Trigger () 
	{	
		//check if allowed to play
		if(!locked)
		{
			//get all objects that need to do something and start them
			foreach(MonoBehaviour mb in trigger)
			{
				mb.StartCoroutine("Trigger");
			}
		}
	}
}

public class MenuWeaponButton : MonoBehaviour 
{
	public SpriteRenderer iconRenderer;
	public Sprite nullSprite;
	//we want our button to show the weapon index that we've saved in the database with
	//this variable. the icon of the weapon in the database will show on the button
	public int useIndex;
	
	//pull up the weapon's sprite
	Sprite GetWeaponSprite(int ind)
	{
		// Returns the first weapon with a matching index, or nullSprite if none matches.
		foreach(WeaponController wc in GlobalController.Instance().allWeapons)
		{
			if(wc.weaponIndex == ind)
			{
				return wc.icon;
			}
		}
		// no weapon found
		return nullSprite;
	}
	
	void Refresh()
	{
		// 0 means an empty slot, which is also what GetInt returns for an unset key. Index 0 is
		// therefore reserved for "no weapon".
		int weaponIndex = PlayerPrefs.GetInt("WEAPON_INDEX_"+useIndex.ToString());
		
		// if there is a weaponIndex, subsitute the nullSprite for the weapon sprite
		if(weaponIndex != 0)
		{
			iconRenderer.sprite = GetWeaponSprite(weaponIndex);
		}
		else
		{
			iconRenderer.sprite = nullSprite;
		}
	}
	
	public void Trigger()
	{
		int weaponIndex = PlayerPrefs.GetInt("WEAPON_INDEX_"+useIndex.ToString());
		// Pickup works only from a filled slot and drop only onto an empty one. Any other click
		// does nothing.
		if(AttachmentController.Instance().currentPickup == null)
		{
			//we are picking up
			if(weaponIndex != 0)
			{
				AttachmentController.Instance().SetCurrentPickup(AttachmentController.Instance().FindWeaponController(weaponIndex),this);
				// The slot is emptied as the weapon is lifted, so the index is held only by the
				// carried pickup.
				PlayerPrefs.SetInt("WEAPON_INDEX_"+useIndex,0);
				PlayerPrefs.Save();
			
				Refresh();
			}
		}
		else
		{
			//we are dropping!
			if(weaponIndex == 0 )
			{
				Debug.Log("Dropping on "+useIndex);
				// The carried weapon's index is written before ClearPickup, while currentPickup is
				// still set.
				PlayerPrefs.SetInt("WEAPON_INDEX_"+useIndex,AttachmentController.Instance().currentPickup.weaponIndex);
				PlayerPrefs.Save();
					
				AttachmentController.Instance().ClearPickup(this);
				Refresh();
			}
		}
	}
	
	public void ForceDrop(int index)
	{
		// Writes the index without checking what the slot held, replacing any weapon already saved
		// there.
		PlayerPrefs.SetInt("WEAPON_INDEX_"+useIndex,index);
		PlayerPrefs.Save();		
		AttachmentController.Instance().ClearPickup(this);
		Refresh();
	}
	
	void Start()
	{
		Refresh();
	}
}
