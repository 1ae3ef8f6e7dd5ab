/*
 * drives the menus by clicks and PlayerPrefs: the difficulty buttons, the first-run and
 * erase-saves wipes, exit, the level select with its locks, the loadout screen where weapons move
 * between slots and limbs, and the unlock and world-end steps that follow finishing levels. Each
 * test builds its objects in Host.Build, clicks through Scene's helpers, then checks what was
 * saved and which scene is loaded. LevelButton, Loadout and Slot build the shared pieces, and
 * ClickLoads turns one click on a level button into the scene it loaded, or null when the click
 * did nothing.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Scene {

	[Fact]
	public void DifficultyButtonsSetHardModeWhichDoublesTheDrainAndFreesTheRotation () {
		Example.Start();
		PlayerSetSkill hard = null, regular = null;
		Host.Build(() => {
			hard = Button<PlayerSetSkill>("hard", -3, 3);
			hard.activateHard = true;
			regular = Button<PlayerSetSkill>("regular", 3, 3);
		});
		// hard then regular shows the flag switches both ways; the last click leaves hard on for
		// the level load.
		Click(hard);
		Assert.True(GlobalController.Instance().hardModeActive);
		Click(regular);
		Assert.False(GlobalController.Instance().hardModeActive);
		Click(hard);

		// the hard-mode flag carries into the reloaded level.
		Application.LoadLevel(Example.Level);
		Host.Frame();
		TextMesh shown = null;
		Host.Build(() => {
			GameObject text = Make("difficulty");
			shown = text.AddComponent<TextMesh>();
			text.AddComponent<PlayerShowDifficulty>();
		});
		PlayerController player = PlayerController.Instance();
		float blood = player.bloodLevel;
		Host.Run(1);
		Assert.Equal("DIFFICULTY: HARDMODE", shown.text);
		// fixedAngle off lets the player's body rotate under physics.
		Assert.False(player.rigidbody2D.fixedAngle);
		// hard mode drains 10 blood a second, twice the 5 of the normal run in LevelTests.
		Assert.Equal(blood - 10, player.bloodLevel, 0.01);
	}

	[Fact]
	public void FirstRunWipesSavesOnRequestPutsWeaponOneOnBothLegsAndSurvivesLoads () {
		PlayerPrefs.SetInt("LEVEL_COMPLETE_level_01_01", 1);
		// deletePrefs makes the new GlobalController wipe the level save set just above.
		Host.Build(() => Make("global").AddComponent<GlobalController>().deletePrefs = true);
		Host.Frame();
		// loading levelSelect afterwards shows the controller lives on across scenes.
		Application.LoadLevel("levelSelect");
		Host.Frame();

		Assert.True(GlobalController.Instance());
		Assert.Equal(0, PlayerPrefs.GetInt("LEVEL_COMPLETE_level_01_01"));
		// after the wipe both leg slots hold weapon 1.
		Assert.Equal(1, PlayerPrefs.GetInt("WEAPON_INDEX_LEFTLEG"));
		Assert.Equal(1, PlayerPrefs.GetInt("WEAPON_INDEX_RIGHTLEG"));
	}

	[Fact]
	public void EraseSavesAsksThenWipesResetsUnlocksAndRestoresTheLegs () {
		PlayerPrefs.SetInt("LEVEL_COMPLETE_level_01_01", 1);
		PlayerPrefs.SetInt("WEAPON_INDEX_LEFTLEG", 3);
		UnlockController unlocks = null;
		GameEraseSaves erase = null;
		Host.Build(() => {
			MainCamera();
			unlocks = Make("unlocks").AddComponent<UnlockController>();
			unlocks.unlocks = new[] { new UnlockController.Unlock { unlockName = "rockets", prefName = "UNLOCKED_ROCKETS", unlocked = true } };
			erase = Button<GameEraseSaves>("erase", 0, 0);
			erase.prompt = erase.gameObject.AddComponent<TextMesh>();
		});
		// the first click only asks; nothing is wiped yet.
		Click(erase);
		Assert.Equal("ARE YOU SURE?", erase.prompt.text);
		Assert.Equal(1, PlayerPrefs.GetInt("LEVEL_COMPLETE_level_01_01"));

		// the second click wipes, puts weapon 1 back on both legs though the left leg held 3, and
		// relocks each unlock.
		Click(erase);
		Assert.Equal("DONE!", erase.prompt.text);
		Assert.Equal(0, PlayerPrefs.GetInt("LEVEL_COMPLETE_level_01_01"));
		Assert.Equal(1, PlayerPrefs.GetInt("WEAPON_INDEX_LEFTLEG"));
		Assert.Equal(1, PlayerPrefs.GetInt("WEAPON_INDEX_RIGHTLEG"));
		Assert.False(unlocks.unlocks[0].unlocked);

		// any further click only answers with a stop message.
		Click(erase);
		Assert.Equal("STOP THAT...", erase.prompt.text);
	}

	[Fact]
	public void ExitQuits () {
		GameExit exit = null;
		Host.Build(() => {
			MainCamera();
			exit = Button<GameExit>("exit", 0, 0);
		});
		Click(exit);
		Assert.True(Host.quitting);
	}

	//a level select button: hovering shows the level, a click goes through the lock to the level's loading
	static MenuPrepLevel LevelButton (string level, string requires) {
		MainCamera();
		// a positive endPosition makes a started swipe show as an x above 0.
		Make("transition").AddComponent<GuiTransitionController>().endPosition = 10;
		GameObject b = Make(level, 0, 0);
		b.AddComponent<Collider2D>();
		MenuPrepLevel prep = b.AddComponent<MenuPrepLevel>();
		prep.levelName = level;
		prep.completeRenderer = b.AddComponent<Renderer>();
		prep.descriptionTextMesh = Make("description").AddComponent<TextMesh>();
		prep.bestTimeTextMesh = Make("bestTime").AddComponent<TextMesh>();
		prep.beatenSkill = Make("beaten").AddComponent<TextMesh>();
		// a click goes to the gate, which lets it through to prep once the required level is
		// complete; hovering reaches prep directly.
		MenuTriggerIfLevelUnlocked gate = b.AddComponent<MenuTriggerIfLevelUnlocked>();
		gate.trigger = new MonoBehaviour[] { prep };
		gate.lockRenderer = Make("lock").AddComponent<Renderer>();
		// no alternative levels, so requires alone decides the lock.
		gate.requireAnyOfTheseLevelsUnlocked = new string[0];
		gate.requireLevelUnlocked = requires;
		b.AddComponent<MenuMouseOverEnlarge>().triggerWhenMouseOver = new MonoBehaviour[] { prep };
		b.AddComponent<MenuClickTrigger>().trigger = new MonoBehaviour[] { gate };
		return prep;
	}

	[Fact]
	public void LevelSelectShowsTheLevelOnHoverAndAClickSwipesAndLoadsIt () {
		// the required level is complete, so the button is open; level_01_02 also has a record of
		// 42 and a MEGAHARD win.
		PlayerPrefs.SetInt("LEVEL_COMPLETE_level_01_01", 1);
		PlayerPrefs.SetInt("LEVEL_COMPLETE_level_01_02", 1);
		PlayerPrefs.SetInt("LEVEL_RECORD_level_01_02", 42);
		PlayerPrefs.SetInt("LEVEL_BEATEN_ON_MEGAHARD_level_01_02", 1);
		MenuPrepLevel prep = null;
		Host.Build(() => {
			prep = LevelButton("level_01_02", "level_01_01");
			prep.prefix = "1-2";
			prep.levelNiceName = "BONES";
		});
		// pointing without clicking triggers the hover: the button fills in its texts and grows
		// past 2.5 in x.
		Point(prep.gameObject);
		Host.Run(1);
		Assert.True(prep.completeRenderer.enabled);
		Assert.Equal("1-2: BONES", prep.descriptionTextMesh.text);
		Assert.Equal("LEVEL BEST TIME: 42 SECONDS", prep.bestTimeTextMesh.text);
		Assert.Equal("BEATEN ON MEGAHARD!", prep.beatenSkill.text);
		Assert.True(prep.transform.localScale.x > 2.5f);

		Click(prep);
		// the click starts the swipe at once; the level loads 0.2 seconds later.
		Assert.True(GuiTransitionController.Instance().transform.localPosition.x > 0);
		Host.Run(0.2f);
		Assert.Equal("level_01_02", Application.loadedLevelName);
	}

	//what the click loads from a fresh level select, or null when it is ignored
	static string ClickLoads (System.Action<MenuPrepLevel> setup) {
		// each call loads levelSelect again before building its button.
		Host.Load("levelSelect");
		MenuPrepLevel prep = null;
		Host.Build(() => {
			prep = LevelButton("level_01_02", "level_01_01");
			setup(prep);
		});
		Click(prep);
		Host.Run(0.2f);
		// loading a level destroys the button and a destroyed Unity object tests as false, so a
		// button still alive means the click did nothing.
		return prep ? null : Application.loadedLevelName;
	}

	[Fact]
	public void ClicksAreIgnoredOnLockedLevelsAndWhileATutorialShowsOrAWeaponIsHeldUnlessAllowed () {
		// no LEVEL_COMPLETE for level_01_01 yet, so the lock holds.
		Assert.Null(ClickLoads(b => { }));
		PlayerPrefs.SetInt("LEVEL_COMPLETE_level_01_01", 1);
		Assert.Equal("level_01_02", ClickLoads(b => { }));
		// replayCurrent reloads the scene the button is in, levelSelect, instead of its level.
		Assert.Equal("levelSelect", ClickLoads(b => b.replayCurrent = true));

		// any object tagged TutorialPrompt blocks the click unless canUseIfTutorialActive is set.
		Assert.Null(ClickLoads(b => Make("tutorial", 5, 5, null, "TutorialPrompt")));
		Assert.Equal("level_01_02", ClickLoads(b => {
			Make("tutorial", 5, 5, null, "TutorialPrompt");
			b.GetComponent<MenuClickTrigger>().canUseIfTutorialActive = true;
		}));

		// holding a weapon blocks the click unless the button is a weapon button.
		Assert.Null(ClickLoads(b => Loadout().currentPickup = new WeaponController()));
		Assert.Equal("level_01_02", ClickLoads(b => {
			Loadout().currentPickup = new WeaponController();
			b.GetComponent<MenuClickTrigger>().isWeaponButton = true;
		}));
	}

	//the loadout screen: weapon 1 and the limbs' outlines
	static AttachmentController Loadout () {
		// one weapon, index 1, with the two sprites the loadout swaps in: icon for the cursor and
		// slots, attachmentVisual for a limb.
		WeaponController gun = Host.Prefab("weapon_1").AddComponent<WeaponController>();
		gun.weaponIndex = 1;
		gun.icon = new Sprite();
		gun.attachmentVisual = new Sprite();
		Make("global").AddComponent<GlobalController>().allWeapons = new[] { gun };
		AttachmentController ac = Make("attachment").AddComponent<AttachmentController>();
		ac.nullSprite = new Sprite();
		ac.mouseDisplay = Make("mouse").AddComponent<SpriteRenderer>();
		ac.mouseDisplay.gameObject.AddComponent<MenuPickedUpWeapon>();
		ac.rendererLeftArm = Make("leftArm").AddComponent<SpriteRenderer>();
		ac.rendererRightArm = Make("rightArm").AddComponent<SpriteRenderer>();
		ac.rendererLeftLeg = Make("leftLeg").AddComponent<SpriteRenderer>();
		ac.rendererRightLeg = Make("rightLeg").AddComponent<SpriteRenderer>();
		ac.arrows = Make("arrows");
		return ac;
	}

	static MenuWeaponButton Slot (int index, float x) {
		// slots sit in a row at y -3; useIndex picks the save key, so slot 2 saves to
		// WEAPON_INDEX_2.
		MenuWeaponButton slot = Button<MenuWeaponButton>("slot" + index, x, -3);
		slot.useIndex = index;
		slot.nullSprite = new Sprite();
		slot.iconRenderer = slot.gameObject.AddComponent<SpriteRenderer>();
		// weapon buttons still take clicks while a weapon is held, which a slot needs to take one
		// back.
		slot.GetComponent<MenuClickTrigger>().isWeaponButton = true;
		return slot;
	}

	static void RightClick () {
		// no Point call, so the right click lands wherever the mouse was last; two frames give a
		// press and a release.
		Input.SetMouseButton(1, true);
		Host.Frame();
		Input.SetMouseButton(1, false);
		Host.Frame();
	}

	[Fact]
	public void WeaponsMoveFromSlotsToLimbsAndBackAndTheTutorialShowsOnce () {
		// slot 1 starts holding weapon 1.
		PlayerPrefs.SetInt("WEAPON_INDEX_1", 1);
		AttachmentController ac = null;
		MenuWeaponButton slot1 = null, slot2 = null;
		AttachmentLimbConnection arm = null;
		GameObject tutorial = null;
		Host.Build(() => {
			MainCamera();
			ac = Loadout();
			slot1 = Slot(1, -4);
			slot2 = Slot(2, -2);
			GameObject body = Make("body", 3, 0);
			body.AddComponent<CommonPunchScale>().punchAnim = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.2f, 1));
			arm = Button<AttachmentLimbConnection>("armSocket", 3, 0, body.transform);
			arm.leftArm = true;
			arm.happyFace = arm.gameObject.AddComponent<Animator>();
			arm.bloodFX = arm.gameObject.AddComponent<ParticleSystem>();
			arm.gameObject.AddComponent<AudioSource>();
			arm.GetComponent<MenuClickTrigger>().isWeaponButton = true;
			// the tutorial starts hidden; MenuCheckAttachmentTutorial shows it on the first visit.
			tutorial = Make("tutorial");
			tutorial.SetActive(false);
			Make("tutorialCheck").AddComponent<MenuCheckAttachmentTutorial>().tut = tutorial;
		});
		Host.Frame();
		Assert.True(tutorial.activeSelf);
		WeaponController gun = ac.FindWeaponController(1);

		// picking up empties slot 1: its pref goes to 0 and its icon to nullSprite, while the
		// weapon's icon follows the mouse.
		Click(slot1);
		Assert.Same(gun, ac.currentPickup);
		Assert.Same(gun.icon, ac.mouseDisplay.sprite);
		Assert.Same(slot1.nullSprite, slot1.iconRenderer.sprite);
		Assert.Equal(0, PlayerPrefs.GetInt("WEAPON_INDEX_1"));

		// dropping on the arm saves weapon 1 under WEAPON_INDEX_LEFTARM, shows attachmentVisual
		// and fires the GoHappy trigger.
		Click(arm);
		Assert.Null(ac.currentPickup);
		Assert.Equal(1, PlayerPrefs.GetInt("WEAPON_INDEX_LEFTARM"));
		Assert.Same(gun.attachmentVisual, ac.rendererLeftArm.sprite);
		Assert.Equal("GoHappy", arm.happyFace.lastTrigger);

		// clicking the filled arm takes the weapon back and resets the limb to nullSprite.
		Click(arm);
		Assert.Same(gun, ac.currentPickup);
		Assert.Equal(0, PlayerPrefs.GetInt("WEAPON_INDEX_LEFTARM"));
		Assert.Same(ac.nullSprite, ac.rendererLeftArm.sprite);

		// an empty slot takes the held weapon and shows its icon.
		Click(slot2);
		Assert.Null(ac.currentPickup);
		Assert.Equal(1, PlayerPrefs.GetInt("WEAPON_INDEX_2"));
		Assert.Same(gun.icon, slot2.iconRenderer.sprite);

		// picking it up again and right-clicking returns it to the slot it came from.
		Click(slot2);
		RightClick();
		Assert.Null(ac.currentPickup);
		Assert.Equal(1, PlayerPrefs.GetInt("WEAPON_INDEX_2"));

		// a second tutorial check in the same run stays hidden: the tutorial shows once.
		GameObject again = null;
		Host.Build(() => {
			again = Make("tutorial");
			again.SetActive(false);
			Make("tutorialCheck").AddComponent<MenuCheckAttachmentTutorial>().tut = again;
		});
		Host.Frame();
		Assert.False(again.activeSelf);
	}

	[Fact]
	public void AWeaponDroppedOnAFullSlotStaysHeld () {
		PlayerPrefs.SetInt("WEAPON_INDEX_1", 1);
		PlayerPrefs.SetInt("WEAPON_INDEX_2", 1);
		AttachmentController ac = null;
		MenuWeaponButton slot1 = null, slot2 = null;
		Host.Build(() => {
			MainCamera();
			ac = Loadout();
			slot1 = Slot(1, -4);
			slot2 = Slot(2, -2);
		});
		Click(slot1);
		// slot 2 already holds weapon 1, so the drop fails: the weapon stays held and slot 1 stays
		// empty.
		Click(slot2);
		Assert.NotNull(ac.currentPickup);
		Assert.Equal(1, PlayerPrefs.GetInt("WEAPON_INDEX_2"));
		Assert.Equal(0, PlayerPrefs.GetInt("WEAPON_INDEX_1"));
	}

	[Fact]
	public void FinishingALevelUnlocksItsWeaponsAndTheMenuShowsThePromptFirst () {
		PlayerPrefs.SetInt("WEAPON_INDEX_1", 1);
		Example.Start();
		// the rockets, weapon index 2, come with the unlock that unlockOnEnd names.
		WeaponController rockets = Host.Prefab("weapon_2").AddComponent<WeaponController>();
		rockets.weaponIndex = 2;
		GameObject prompt = Host.Prefab("prompt");
		MenuPromptRemove remove = Button<MenuPromptRemove>("remove", 0, 0, prompt.transform);
		remove.prompt = prompt;
		remove.transition = false;
		UnlockController unlocks = GlobalController.Instance().gameObject.AddComponent<UnlockController>();
		unlocks.unlocks = new[] { new UnlockController.Unlock { unlockName = "rockets", prefName = "UNLOCKED_ROCKETS", promptOnUnlock = prompt.transform, addWeaponsOnUnlock = new[] { rockets } } };
		LevelController.Instance().unlockOnEnd = "rockets";
		Example.Play();
		// finishing the level saves the unlock and puts weapon 2 in slot 2's pref.
		Assert.Equal(1, PlayerPrefs.GetInt("UNLOCKED_ROCKETS"));
		Assert.Equal(2, PlayerPrefs.GetInt("WEAPON_INDEX_2"));

		GameObject menu = null;
		// Register builds these objects whenever levelSelect loads; the menu starts hidden until
		// the unlock prompts are done.
		Host.Register("levelSelect", () => {
			MainCamera();
			menu = Make("menu");
			menu.SetActive(false);
			Make("query").AddComponent<UnlockQueryForRequests>().activateOnceComplete = menu;
		});
		Application.LoadLevel("levelSelect");
		Host.Run(0.1f);
		GameObject shown = GameObject.Find("prompt(Clone)");
		// the prompt clone is up and the menu waits; removing the prompt hides it and lets the
		// menu in.
		Assert.False(menu.activeSelf);
		Click(GameObject.Find("remove").transform);
		Assert.False(shown.activeSelf);
		Assert.True(menu.activeSelf);

		UnlockController known = null;
		Host.Build(() => {
			known = Make("unlocks").AddComponent<UnlockController>();
			known.unlocks = new[] { new UnlockController.Unlock { unlockName = "rockets", prefName = "UNLOCKED_ROCKETS" } };
		});
		// a new UnlockController reads the saved pref and marks rockets unlocked.
		Host.Frame();
		Assert.True(known.unlocks[0].unlocked);
	}

	[Fact]
	public void TheWorldEndsOnceEveryLevelIsDoneTheCutsceneIsRecordedAndTheGameMovesOn () {
		PlayerPrefs.SetInt("LEVEL_COMPLETE_level_01_01", 1);
		// the end check needs the LEVEL_COMPLETE keys of both levels.
		Host.Register("levelSelect", () => Make("end").AddComponent<GameCheckEnd>().checkLevels = new[] { "LEVEL_COMPLETE_level_01_01", "LEVEL_COMPLETE_level_01_02" });
		Host.Register("worldComplete", () => {
			Make("cutscene").AddComponent<CutscenePlay>().cutsceneTag = "SEEN_WORLD_END";
			Make("transition").AddComponent<GuiTransitionController>();
			Make("next").AddComponent<CommonLoadLevel>();
		});
		// with one level done, levelSelect stays.
		Host.Load("levelSelect");
		Host.Run(0.1f);
		Assert.Equal("levelSelect", Application.loadedLevelName);

		PlayerPrefs.SetInt("LEVEL_COMPLETE_level_01_02", 1);
		// with both done the check moves to worldComplete, where the cutscene saves SEEN_WORLD_END
		// and CommonLoadLevel reaches mainMenu within 1.5 seconds.
		Host.Load("levelSelect");
		Host.Run(0.1f);
		Assert.Equal("worldComplete", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("SEEN_WORLD_END"));
		Host.Run(1.5f);
		Assert.Equal("mainMenu", Application.loadedLevelName);

		// with the cutscene recorded, a later visit to levelSelect no longer moves on.
		Host.Load("levelSelect");
		Host.Run(0.1f);
		Assert.Equal("levelSelect", Application.loadedLevelName);
	}
}
