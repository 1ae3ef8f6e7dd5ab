using UnityEngine;
using System.Collections;
 
//determines which way the weapons pick points
public class PlayerAimVector : MonoBehaviour 
{
	//the thing we rotate
	public Transform pointer;
	
	static PlayerAimVector aimer;
	
	public static PlayerAimVector Instance() 		
   	{
		// The instance is found once and cached. Unity's null check also treats a destroyed object
		// as missing, so the search runs again after a scene change.
		if(!aimer) 			
       	{	
			aimer = GameObject.FindObjectOfType(typeof(PlayerAimVector)) as PlayerAimVector;			
			if(!aimer) 			
            {
				Debug.LogError("No script found!");				
			}
		}		
		return aimer;
	}
	
	void FixedUpdate () 
	{
		//grab the position of the mouse in the level
		Vector3 mpos = Input.mousePosition;
		mpos = Camera.main.ScreenToWorldPoint(mpos);
		//set look at
		Quaternion lookAtRotation = Quaternion.LookRotation(transform.position - mpos,Vector3.forward);
		// rotate parent to look at the unit's heading.
		transform.rotation = lookAtRotation;
		//eliminate all but the z rotation down the chain
		transform.eulerAngles = new Vector3(0,0,transform.eulerAngles.z);
	}
}


//makes sure the camera follows the player, but lags behind a bit
public class PlayerCameraFollow : MonoBehaviour 
{
	//camera to move
	public Camera cameraToScale;
	//set this to the objective if the player is dead
	public Transform goToPoint;
	Vector3 startPos;
	float mtime;
	
	void Awake()
	{
		startPos = transform.position;
	}
	
	void Update () 
	{
		if(PlayerController.Instance() != null)
		{
			//screen center point
			Vector3 screenCenter = Input.mousePosition;	
			// Offset of the mouse from the screen centre, positive when the mouse is left of or
			// below it. On a 1024 wide screen with the mouse at x 1024: 512 - 1024 = -512, times
			// 0.001 is -0.512. The camera then sits 1.536 to the right of the target.
			screenCenter.y = Screen.height/2 - Input.mousePosition.y;
			screenCenter.x = Screen.width/2 - Input.mousePosition.x;
			//multiply to scale to camera distance
			screenCenter *= 0.001f;
			
			//get the head if the player is dead
			Transform goTo = PlayerController.Instance().transform; 
			if(PlayerController.Instance().playerDead)
			{
				// head has a tag so that we can find it
				GameObject headObj = GameObject.FindGameObjectWithTag("PlayerHead");
				if(headObj)
				{
					goTo = headObj.transform;
				}
			}
			
			//offset towards the mouse while the player is active
			if(PlayerController.Instance().playerActive)
			{
				// z -10 is fixed, so the rig never moves in depth.
				transform.position = new Vector3(goTo.position.x - screenCenter.x*3,goTo.position.y- screenCenter.y*3,-10);
			}
			else
			{
				//head, do not multiply by scale
				transform.position = new Vector3(goTo.position.x,goTo.position.y,-10);
			}
			
			// changes the scale of the camera based ond distance traveled in velocity
			cameraToScale.orthographicSize = Mathf.Lerp(cameraToScale.orthographicSize,7+PlayerController.Instance().rigidbody2D.velocity.magnitude*0.4f,Time.deltaTime);
			
		}
		else if(goToPoint != null)
		{
			// interpolate startpoint to endpoint
			transform.position = new Vector3(Mathf.Lerp(startPos.x,goToPoint.position.x,mtime),Mathf.Lerp(startPos.y,goToPoint.position.y,mtime),-10);
			// mtime grows by 0.1 per second, so the glide from startPos takes 10 seconds. Lerp
			// clamps the value once it passes 1.
			mtime += Time.deltaTime/10;
		}
    }
}


//enables the camera to shake when the player is shot at
public class PlayerCameraShake : MonoBehaviour 
{
	//random wave motions that we'll use to shake up and down.
	public AnimationCurve shakeX;
	public AnimationCurve shakeY;
	//amount
	public float shakeAmount;
	//how fast to wind down
	public float shakeResolve = 1;
	//overall speed to move. multiply with distance to determine how wild the shaking is
	public float shakeFequency = 1;
	
	static PlayerCameraShake shk;
	
	public static PlayerCameraShake Instance() 		{		
		
		if(!shk) 			
       	{	
			
			shk = GameObject.FindObjectOfType(typeof(PlayerCameraShake)) as PlayerCameraShake;			
			if(!shk) 			
            {				
				Debug.LogError("No script found!");				
			}		
		}				
		return shk;			
		
	}
	
	void FixedUpdate () 
	{
		float x = shakeX.Evaluate(Time.time*shakeFequency);
		float y = shakeY.Evaluate(Time.time*shakeFequency);
		
		// The offset is rewritten only while shakeAmount is above 1. The decay below keeps running
		// down toward 0.
		if(shakeAmount > 1)
		{
			//move around with amanimation curve
			transform.localPosition = Vector3.zero + new Vector3(x,y,0)*shakeAmount;
		}
		
		if(shakeAmount > 0)
		{
			// slowing down
			shakeAmount = Mathf.Lerp(shakeAmount,0,Time.deltaTime*shakeResolve);
		}
		
	}
}

public class PlayerConsumeFX : MonoBehaviour 
{
	public AnimationCurve shakeCurve;
	public float shakeFequency = 5f;
	
	float startTime;
	float randomRotation;
	
	//make it appear like he's chewing
	void Start()
	{
		startTime = Time.time;
		// The integer overload excludes the maximum, giving whole angles from 0 to 359.
		randomRotation = Random.Range(0,360);
	}
	
	void FixedUpdate () 
	{
		
		transform.localEulerAngles = Vector3.zero + new Vector3(0,0,randomRotation+shakeCurve.Evaluate(Time.time*shakeFequency)*350);
		// Shrinks by 2 per second on each axis, so a unit-scale gib is destroyed after about half
		// a second.
		transform.localScale = transform.localScale - new Vector3(2,2,2)*Time.deltaTime;
		
		if(transform.localScale.x < 0)
		{
			Destroy(gameObject);
		}
	}
}

public class PlayerController : MonoBehaviour 
{
	public float bloodLevel = 100;
	public bool playerActive = true;
	
	public Transform mainTransform;
	public int bloodConsumed;
	public int bulletsFired;
	
	public GameObject levelComplete;
	public GameObject levelEnded;
	public Renderer redOverlay;
	public Transform[] deathGore;
	public GameObject[] disableOnDeath;
	
	public GameObject pauseMenu;
	
	public TextMesh objectiveText;
	public bool playerDead;
	
	public Transform eatGibVector;
	
	static PlayerController cont;
	
	public static PlayerController Instance() 		
    {
		if(!cont) 			
        {	
			cont = GameObject.FindObjectOfType(typeof(PlayerController)) as PlayerController;			
			if(!cont) 			
            {
				// Returns null with no player in the scene. PlayerCameraFollow uses that to switch
				// to goToPoint.
				return null;				
			}
		}		
		return cont;
	}

	public void EatGib(Transform gib)
	{
		GetComponent<AudioPlayRandom>().StartCoroutine("Trigger"); 
		Transform eatenGib = Instantiate(gib,eatGibVector.position,Quaternion.identity) as Transform;
		eatenGib.parent = eatGibVector;
	}


	public void AddBlood(float bloodAmount)
	{
		//player consumed blood. This stat will be shown at the end when the player has scored.
		bloodConsumed += (int)bloodAmount;
		if(playerActive)
		{
			//as long as it's below 120, add the blood value
			if(bloodLevel < 120)
				bloodLevel+= bloodAmount;
		}
	}
	
	
	public void SubtractBlood(float bloodAmount)
	{
		if(playerActive)
		{
			//take blood away
			bloodLevel-=bloodAmount;
		}
		// The red flash and shake play even when the player is inactive and no blood is taken.
		StartCoroutine(FlashRed());
	}
	
	IEnumerator FlashRed()
	{
		redOverlay.enabled = true;
		PlayerCameraShake.Instance().shakeAmount +=30;
		yield return new WaitForSeconds(0.1f);
		redOverlay.enabled = false;
	}	
	
	void Update()
	{
		// bring up menu if the player presses escape
		if(playerActive)
		{
			// The timeScale check keeps Escape from reopening the pause menu while the game is
			// already paused.
			if(Time.timeScale == 1)
			{
				if(Input.GetKeyDown (KeyCode.Escape))
				{
					pauseMenu.SetActive(true);
					Time.timeScale = 0;
				}
			}
		}
	}
	
	void FixedUpdate()
	{
		//limit the player's speed
		rigidbody2D.velocity = Vector2.ClampMagnitude(rigidbody2D.velocity,20);
		
		// Drain is 5 per second, or 10 in hard mode, and only while the player is active.
		if(playerActive && !GlobalController.Instance().hardModeActive)
		{
			//as blood decreases the game gets harder. Also causes the player to eventually die.
			bloodLevel -= 5*Time.deltaTime;
		}
		else if(playerActive && GlobalController.Instance().hardModeActive)
		{
			bloodLevel -= 10*Time.deltaTime;
		}
	}
	
	public void DeactivatePlayer()
	{
		//use some things still, but don't allow movement
		playerActive = false;
	}
	
	public void RestockAmmo()
	{
		//restock all weapon to the max
		WeaponController[] weapons = GameObject.FindObjectsOfType(typeof(WeaponController)) as WeaponController[];
		foreach(WeaponController weapon in weapons)
		{
			weapon.ammo = weapon.startAmmo;
		}
	}
	
	void Start () 
	{
		// on megahard, the player has a wildly different control set and is a lot harder to control.
		// so we add physics to rotation on megahard
		if(GlobalController.Instance().hardModeActive)
		{
			rigidbody2D.fixedAngle = false;
		}
		else
		{
			rigidbody2D.fixedAngle = true;
		}
	}
	
	public void KillPlayer()
	{
		// The playerActive guard makes the death sequence run once. DeactivatePlayer clears it
		// immediately after.
		if(playerActive)
		{
			//kill player anad level
			GameObject hurry = GameObject.Find("prompt_tex_hurry");
			if(hurry)
			{
				Destroy(hurry);
			}
			
			DeactivatePlayer();
			playerDead = true;
			
			levelEnded.SetActive(true);
			
			foreach(GameObject go in disableOnDeath)
			{
				//get rid of weapons and tutorial prompts
				go.SetActive(false);
			}
			
			foreach(Transform tr in deathGore)
			{
				//enable gore fx
				Instantiate(tr,transform.position,Quaternion.identity);
			}
			
			//flash red for a few seconds
			StartCoroutine(FlashRed());
			
			//cleanup all tracer effects after someone is dead to help with numbers that may be causing max effect count exceeded
			GameObject[] tracers = GameObject.FindGameObjectsWithTag("Tracer");
			foreach(GameObject tracer in tracers)
			{
				Destroy(tracer);
			}
			
		}
	}
}
