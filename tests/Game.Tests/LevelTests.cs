/*
 * plays one level through Example and checks the player's side of it: blood drains over time and
 * shows on the gauge, pickups and traps fire on touch, escape pauses, and clearing the targets
 * ends the level and saves it. Each test starts the level, lets time pass with Host.Run or
 * Host.Frame, then reads the player's state and the saved PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Scene {

	[Fact]
	public void BloodDrainsShowsOnTheGaugeFlashesTheHurryPromptAndKillsWhenOut () {
		Example.Start();
		PlayerController player = PlayerController.Instance();
		Renderer gauge = GameObject.Find("blood").GetComponent<Renderer>();
		CommonRendererFlash hurry = GameObject.Find("prompt_tex_hurry").GetComponent<CommonRendererFlash>();
		float blood = player.bloodLevel;
		Host.Run(1);
		// one second at the normal skill drains 5 blood.
		Assert.Equal(blood - 5, player.bloodLevel, 0.01);
		// the gauge's _Cutoff is the level over 100, so a level of 80 would read 0.8.
		Assert.Equal(player.bloodLevel / 100, gauge.material.GetFloat("_Cutoff"), 0.001);
		Assert.False(hurry.allowFlash);

		// 15 seconds in, the hurry prompt is allowed to flash and starts shown.
		Host.Run(14);
		Assert.True(hurry.allowFlash);
		Assert.True(hurry.renderer.enabled);
		// within the next 1.5 seconds the flash has turned its renderer off.
		Host.Run(1.5f);
		Assert.False(hurry.renderer.enabled);

		// 20 seconds in, the blood has run out: the player is dead and the end screen is up.
		Host.Run(5);
		Assert.True(player.playerDead);
		Assert.True(player.levelEnded.activeSelf);
	}

	[Fact]
	public void TouchingABloodPickupAddsBloodAndThePlayerEatsTheGib () {
		Example.Start();
		PlayerController player = PlayerController.Instance();
		InventoryPickupBlood pickup = null;
		Host.Build(() => {
			// placed at (1, 0), where the next frame brings the player into contact.
			pickup = Pickup<InventoryPickupBlood>("pickup", 1, 0);
			pickup.rewardFX = Host.Prefab("sparkle").transform;
			GameObject gib = Host.Prefab("gib");
			gib.AddComponent<PlayerConsumeFX>().shakeCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
			pickup.gibToSpawnAtMouth = gib.transform;
		});
		float blood = player.bloodLevel;
		Host.Frame();
		// a destroyed Unity object tests as false, so one touch removes the pickup.
		Assert.False(pickup);
		Assert.Equal(blood + 10 - 0.1, player.bloodLevel, 0.01);
		// bloodConsumed counts the 10 taken in, not the net change after the drain.
		Assert.Equal(10, player.bloodConsumed);
		GameObject eaten = GameObject.Find("gib(Clone)");
		// the spawned gib is parented to the player's eatGibVector.
		Assert.Same(player.eatGibVector, eaten.transform.parent);
		Assert.True(player.GetComponent<AudioSource>().isPlaying);
		Host.Run(1);
		// a second later the eaten gib has been destroyed.
		Assert.False(eaten);
	}

	[Fact]
	public void SpikesKillThePlayerWithTheEndScreenGoreAndRedAndClearTheTracers () {
		Example.Start();
		PlayerController player = PlayerController.Instance();
		// deathGore prefabs spawn on death and disableOnDeath objects are disabled, so Find no
		// longer sees leftLeg.
		player.deathGore = new[] { Host.Prefab("head").transform };
		player.disableOnDeath = new[] { GameObject.Find("leftLeg") };
		Host.Build(() => {
			// a tagged tracer, to show that death clears everything tagged Tracer.
			Make("tracer", 5, 5, null, "Tracer");
			Pickup<PlayerTriggerKill>("spikes", -1, 0);
		});
		Host.Frame();
		Assert.True(player.playerDead);
		Assert.True(player.levelEnded.activeSelf);
		Assert.False(GameObject.Find("leftLeg"));
		Assert.True(GameObject.Find("head(Clone)"));
		Assert.True(player.redOverlay.enabled);
		Assert.False(GameObject.FindGameObjectWithTag("Tracer"));
		Assert.False(GameObject.Find("prompt_tex_hurry"));
	}

	[Fact]
	public void EscapePausesResumeGoesOnAndQuittingReturnsToTheLevelSelect () {
		Example.Start();
		PlayerController player = PlayerController.Instance();
		GameResume resume = null;
		GameEndLevel quit = null;
		Host.Build(() => {
			resume = Button<GameResume>("resume", 4, 4, player.pauseMenu.transform);
			quit = Button<GameEndLevel>("quit", -4, 4, player.pauseMenu.transform);
			quit.disableRenderers = new SpriteRenderer[0];
			quit.disable = new[] { GameObject.Find("hud") };
		});
		// Escape opens the pause menu and sets timeScale to 0, so a second of Host.Run drains no
		// blood.
		Input.PressKey(KeyCode.Escape);
		Host.Frame();
		Assert.True(player.pauseMenu.activeSelf);
		Assert.Equal(0, Time.timeScale);
		float blood = player.bloodLevel;
		Host.Run(1);
		Assert.Equal(blood, player.bloodLevel);

		Click(resume);
		Assert.Equal(1, Time.timeScale);
		Assert.False(player.pauseMenu.activeSelf);

		Input.PressKey(KeyCode.Escape);
		Host.Frame();
		// quitting puts the time scale back, disables the hud at once and loads levelSelect within
		// 0.2 seconds.
		Click(quit);
		Assert.Equal(1, Time.timeScale);
		Assert.False(GameObject.Find("hud"));
		Host.Run(0.2f);
		Assert.Equal("levelSelect", Application.loadedLevelName);
	}

	[Fact]
	public void ClearingTheLevelShowsTheCompleteScreenAndSavesItWithTheTimeAndCounts () {
		Example.Start();
		// hard mode is on before the run, so the MEGAHARD flag is saved too.
		GlobalController.Instance().ActivateHardMode();
		Example.Play();
		Host.Run(1);
		PlayerController player = PlayerController.Instance();
		Assert.False(player.playerActive);
		Assert.True(player.levelComplete.activeSelf);
		Assert.False(GuiAmmoCounterController.Instance().gameObject.activeSelf);
		Assert.False(PlayerAimVector.Instance().gameObject.activeSelf);
		// each save key is its prefix followed by the level name.
		Assert.Equal(1, PlayerPrefs.GetInt("LEVEL_COMPLETE_" + Example.Level));
		Assert.Equal(1, PlayerPrefs.GetInt("LEVEL_BEATEN_ON_MEGAHARD_" + Example.Level));
		// the record is the level time cut to whole seconds; with no earlier record the run sets
		// one, as the heading shows.
		Assert.Equal((int)GameLevelTime.Instance().ctime, PlayerPrefs.GetInt("LEVEL_RECORD_" + Example.Level));
		Assert.Equal("NEW TIME RECORD!", player.levelComplete.GetComponent<TextMesh>().text);
		Assert.Equal(player.bulletsFired.ToString(), GameObject.Find("bulletsFired").GetComponent<TextMesh>().text);
		Assert.Equal("20", GameObject.Find("bloodConsumed").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void TheLevelIsNotCompleteWhileATargetIsLeftNorOnceThePlayerIsDead () {
		Example.Start();
		GameObject[] targets = LevelController.Instance().objectsMustBeDestroyed;
		// one target gone while another is left keeps the level open.
		Object.Destroy(targets[0]);
		Host.Run(0.1f);
		Assert.False(PlayerController.Instance().levelComplete.activeSelf);

		// once the player is dead, destroying the second target neither completes nor saves the
		// level.
		PlayerController.Instance().KillPlayer();
		Object.Destroy(targets[1]);
		Host.Run(0.1f);
		Assert.False(PlayerController.Instance().levelComplete.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("LEVEL_COMPLETE_" + Example.Level));
	}

	[Fact]
	public void ASlowerTimeKeepsTheRecord () {
		// a record of 2 seconds is stored before the start.
		PlayerPrefs.SetInt("LEVEL_RECORD_" + Example.Level, 2);
		Example.Start();
		// waiting 2 seconds first means the run does not beat the stored record, so the text shows
		// the stored time.
		Host.Run(2);
		Example.Play();
		Host.Frame();
		Assert.Equal(2, PlayerPrefs.GetInt("LEVEL_RECORD_" + Example.Level));
		Assert.Equal("Current time record: 2 seconds", PlayerController.Instance().levelComplete.GetComponent<TextMesh>().text);
	}
}
