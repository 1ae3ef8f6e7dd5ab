// The start: one short program that plays Unity's part for one level of the game, on the Unity stand-in
// (stubs/UnityEngine). It builds the scenes as Unity would load them (objects, components, inspector
// fields, tags; art and sound are blank placeholders), gives the player's input and runs frames; the
// game's scripts do the rest. Saves are kept in a file in the temp folder, so a second run finds them.
using System;
using System.IO;
using UnityEngine;

public static class Example {

	public const string Level = "level_01_01";

	public static void Main () {

		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "blood-example-prefs.txt");
		Start();

		Play();
		Host.Run(1);

		PlayerController player = PlayerController.Instance();
		WeaponController weapon = UnityEngine.Object.FindObjectOfType(typeof(WeaponController)) as WeaponController;
		Console.WriteLine("shots fired: " + player.bulletsFired);
		Console.WriteLine("ammo left: " + weapon.ammo + " (counter shows " + GuiAmmoCounterController.Instance().leftLegCounter.text + ")");
		Console.WriteLine("blood: " + (int)player.bloodLevel + ", consumed: " + player.bloodConsumed);
		Console.WriteLine("level time: " + GameLevelTime.Instance().tmesh.text.Replace("\n", ", "));
		Console.WriteLine("complete screen: " + player.levelComplete.GetComponent<TextMesh>().text);
		Console.WriteLine("outcome: " + (player.playerDead ? "the player died" : player.levelComplete.activeSelf ? "level complete" : "time is up"));
		Console.WriteLine("saved: LEVEL_COMPLETE_" + Level + "=" + PlayerPrefs.GetInt("LEVEL_COMPLETE_" + Level) + ", LEVEL_RECORD_" + Level + "=" + PlayerPrefs.GetInt("LEVEL_RECORD_" + Level) + " (" + PlayerPrefs.path + ")");
	}

	//the menu scene starts GlobalController (the saved loadout is set there on the first run), then the level loads and starts
	public static void Start () {

		Host.Register("menu", BuildMenu);
		Host.Register(Level, BuildLevel);
		Host.Load("menu");
		Host.Frame();
		Application.LoadLevel(Level);
		Host.Frame();
		Host.Frame();
	}

	//the player points the mouse at what is left to destroy and holds the left button, until the level is over
	public static void Play () {

		Input.SetMouseButton(0, true);
		while (PlayerController.Instance().playerActive && Time.time < 30) {
			Aim();
			Host.Frame();
		}
		Input.SetMouseButton(0, false);
	}

	public static void Aim () {

		foreach (GameObject target in LevelController.Instance().objectsMustBeDestroyed) {
			if (target) {
				Vector3 screen = Camera.main.WorldToScreenPoint(target.transform.position);
				Input.mousePosition = new Vector3(screen.x, screen.y, 0);
				return;
			}
		}
	}

	public static GameObject Make (string name, float x, float y, Transform parent = null, string tag = "Untagged") {

		GameObject g = new GameObject(name) { tag = tag };
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3(x, y, 0);
		return g;
	}

	static T Text<T> (string name, Transform parent) where T : Component, new() {

		GameObject g = Make(name, 0, 0, parent);
		g.AddComponent<TextMesh>();
		return g.AddComponent<T>();
	}

	//weapon 1: a tracer gun
	static void BuildMenu () {

		GameObject gun = Host.Prefab("weapon_1");
		GameObject spot = Host.Prefab("spawnSpot", gun.transform);
		GameObject tracer = Host.Prefab("tracer");
		tracer.tag = "Tracer";
		tracer.AddComponent<SpriteRenderer>();

		WeaponFireTracer fire = gun.AddComponent<WeaponFireTracer>();
		fire.spawnSpot = spot.transform;
		fire.tracerTransform = tracer.transform;
		fire.spray = 0;
		fire.audioSource = gun.AddComponent<AudioSource>();

		GameObject global = Make("global", 0, 0);
		global.AddComponent<GlobalController>().allWeapons = new[] { Weapon(gun, 1, fire, 0.1f) };
	}

	//a weapon prefab's controller, firing through its fire script
	public static WeaponController Weapon (GameObject prefab, int index, MonoBehaviour fire, float fireDelay) {

		WeaponController wc = prefab.AddComponent<WeaponController>();
		wc.weaponIndex = index;
		wc.effects = new WeaponController.Effects();
		wc.properties = new WeaponController.Properties { fireDelay = fireDelay };
		wc.fireScript = fire;
		return wc;
	}

	static void BuildLevel () {

		GameObject rig = Make("cameraRig", 0, 0);
		rig.transform.position = new Vector3(0, 0, -10);
		GameObject cam = Make("camera", 0, 0, rig.transform, "MainCamera");
		PlayerCameraFollow follow = rig.AddComponent<PlayerCameraFollow>();
		follow.cameraToScale = cam.AddComponent<Camera>();
		PlayerCameraShake shake = cam.AddComponent<PlayerCameraShake>();
		shake.shakeX = new AnimationCurve(new Keyframe(0, -0.1f), new Keyframe(1, 0.1f));
		shake.shakeY = new AnimationCurve(new Keyframe(0, 0.1f), new Keyframe(1, -0.1f));
		GameObject transition = Make("transition", 0, 0);
		transition.AddComponent<GuiTransitionController>().endPosition = 30;

		//the HUD
		GameObject hud = Make("hud", 0, 0);
		GameObject counter = Make("ammoCounter", 0, 0, hud.transform);
		GameObject ammo = Make("ammo_leftLeg", 0, 0, counter.transform);
		ammo.AddComponent<TextMesh>();
		ammo.SetActive(false);
		counter.AddComponent<GuiAmmoCounterController>().leftLegCounter = ammo.GetComponent<TextMesh>();
		GameObject hurry = Make("prompt_tex_hurry", 0, 0, hud.transform);
		hurry.AddComponent<Renderer>();
		GameObject blood = Make("blood", 0, 0, hud.transform);
		blood.AddComponent<Renderer>();
		blood.AddComponent<GuiDisplayBloodLevel>().hurryPrompt = hurry.AddComponent<CommonRendererFlash>();
		GameLevelTime time = Text<GameLevelTime>("time", hud.transform);
		time.tmesh = time.GetComponent<TextMesh>();
		GameObject objective = Make("objective", 0, 0, hud.transform);
		objective.AddComponent<TextMesh>();

		//the screens the player brings up
		GameObject complete = Make("levelComplete", 0, 0);
		complete.AddComponent<GuiLevelComplete>();
		complete.AddComponent<TextMesh>();
		complete.AddComponent<GuiLevelCompleteCheckSaveTime>().textMesh = complete.GetComponent<TextMesh>();
		Text<GuiCountup>("bulletsFired", complete.transform).bulletsFired = true;
		Text<GuiCountup>("bloodConsumed", complete.transform).bloodConsumed = true;
		complete.SetActive(false);
		GameObject ended = Make("levelEnded", 0, 0);
		ended.SetActive(false);
		GameObject pause = Make("pauseMenu", 0, 0);
		pause.SetActive(false);
		GameObject red = Make("redOverlay", 0, 0);
		red.AddComponent<Renderer>().enabled = false;

		//the player, with a weapon on his left leg
		GameObject playerObject = Make("player", 0, 0, null, "Player");
		playerObject.AddComponent<Rigidbody2D>();
		playerObject.AddComponent<Collider2D>().radius = 0.8f;
		playerObject.AddComponent<AudioSource>();
		playerObject.AddComponent<AudioPlayRandom>().clips = new[] { new AudioClip() };
		playerObject.GetComponent<AudioPlayRandom>().playOnStart = false;
		PlayerController player = playerObject.AddComponent<PlayerController>();
		player.levelComplete = complete;
		player.levelEnded = ended;
		player.pauseMenu = pause;
		player.redOverlay = red.GetComponent<Renderer>();
		player.objectiveText = objective.GetComponent<TextMesh>();
		player.eatGibVector = Make("mouth", 0, 0.5f, playerObject.transform).transform;
		player.deathGore = new Transform[0];
		player.disableOnDeath = new GameObject[0];
		Make("aim", 0, 0, playerObject.transform).AddComponent<PlayerAimVector>();

		//the leg hangs down; its gun fires along -up, so the spawn point is turned around
		GameObject leg = Make("leftLeg", 0, -0.5f, playerObject.transform);
		leg.transform.localEulerAngles = new Vector3(0, 0, 180);
		GameObject gunSpawn = Make("gunSpawn", 0, 0.5f, leg.transform);
		gunSpawn.transform.localEulerAngles = new Vector3(0, 0, 180);
		WeaponFire legFire = leg.AddComponent<WeaponFire>();
		legFire.leftLeg = true;
		legFire.gunSpawnPoint = gunSpawn.transform;
		WeaponAim legAim = leg.AddComponent<WeaponAim>();
		legAim.rotLow = 90;
		legAim.rotHigh = 270;
		legAim.fire = legFire;

		//what must be destroyed: a crate and, below it, an enemy
		GameObject hit = Host.Prefab("hitFX");
		hit.AddComponent<CommonDestroyAfterTime>();
		GameObject crate = Make("crate", 0, -4, null, "Environment");
		crate.AddComponent<Collider2D>().radius = 1;
		EnvironmentHit crateHit = crate.AddComponent<EnvironmentHit>();
		crateHit.environmentHealth = 30;
		crateHit.spawnOnDeath = new Transform[0];
		crateHit.triggerOnDeath = new MonoBehaviour[0];
		crateHit.triggerOnPlayerCollision = new MonoBehaviour[0];
		GameObject enemy = Make("enemy", 0, -8, null, "Enemy");
		enemy.AddComponent<Collider2D>().radius = 1;
		enemy.AddComponent<Rigidbody2D>();
		enemy.AddComponent<AIMove>().speed = 0.5f;
		AIController ai = enemy.AddComponent<AIController>();
		ai.health = 30;
		ai.hitFX = hit.transform;
		ai.goreTransforms = new Transform[0];

		LevelController level = Make("level", 0, 0).AddComponent<LevelController>();
		level.objective = "DESTROY THE CRATE AND THE ENEMY";
		level.objectsMustBeDestroyed = new[] { crate, enemy };
		level.levelCompleteActivate = new GameObject[0];
	}
}
