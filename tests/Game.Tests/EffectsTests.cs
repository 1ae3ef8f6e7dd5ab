/*
 * Checks the camera, scenery and shared effect scripts by building small scenes with Host.Build,
 * stepping 0.02 s frames and then reading transforms, renderers, text and sound. Tests that need
 * the player start from Example.Start. The others build only what they test, so no level script
 * runs. Expected values follow from elapsed time, e.g. 90 degrees a second read after 0.4 s gives
 * 36.
 */
using UnityEngine;
using Xunit;

public class EffectsTests : Scene {

	[Fact]
	public void TheCameraFollowsThePlayerLeaningToTheMouseZoomsWithSpeedAndShakes () {
		Example.Start();
		PlayerController player = PlayerController.Instance();
		Transform rig = GameObject.Find("cameraRig").transform;
		Camera cam = Camera.main;
		// The mouse sits at the right edge, halfway up the screen, so the rig is expected 1.536
		// right of the player and level with it.
		Input.mousePosition = new Vector3(1024, 384, 0);
		Host.Frame();
		Assert.Equal(player.transform.position.x + 1.536, rig.position.x, 0.001);
		Assert.Equal(player.transform.position.y, rig.position.y, 0.001);

		float size = cam.orthographicSize;
		// At this velocity, physics moves the player 0.2 a frame, and after 50 frames the view is
		// expected to be more than one unit larger.
		player.rigidbody2D.velocity = new Vector2(10, 0);
		Host.Run(1);
		Assert.True(cam.orthographicSize > size + 1);

		// Built inside Host.Build, it wakes with shakeCamera already 50. After 250 more frames,
		// the shake is expected to have died down below 1.
		Host.Build(() => Make("boom").AddComponent<CommonShakeCamera>().shakeCamera = 50);
		Host.Frame();
		Assert.NotEqual(0, cam.transform.localPosition.x);
		Host.Run(5);
		Assert.True(PlayerCameraShake.Instance().shakeAmount < 1);
	}

	[Fact]
	public void WithoutAPlayerTheCameraGlidesToItsPointAndBackgroundsAndHudKeepTheirPlace () {
		Transform rig = null;
		GameObject back = null, gui = null, placed = null;
		Host.Build(() => {
			rig = Make("cameraRig").transform;
			Camera cam = Make("camera", 0, 0, rig, "MainCamera").AddComponent<Camera>();
			PlayerCameraFollow follow = rig.gameObject.AddComponent<PlayerCameraFollow>();
			follow.cameraToScale = cam;
			follow.goToPoint = Make("point", 10, 0).transform;
			back = Make("background");
			back.AddComponent<EnvironmentParallax>().parallax = 0.5f;
			gui = Make("gui");
			gui.AddComponent<GuiMaintain>();
			placed = Make("placed");
			GuiPlace place = placed.AddComponent<GuiPlace>();
			place.hudCamera = cam;
			place.offset = new Vector2(0.5f, 0.5f);
		});
		Host.Run(5);
		// The background's parallax of 0.5 times the rig's 5 gives the expected 2.5.
		Assert.Equal(5, rig.position.x, 0.1);
		Assert.Equal(2.5, back.transform.position.x, 0.1);
		Assert.Equal(Camera.main.aspect - 0.7, gui.transform.localScale.x, 0.001);
		Assert.Equal(rig.position.x, placed.transform.position.x, 0.001);
		Assert.Equal(-6.75, placed.transform.position.z, 0.001);
	}

	[Fact]
	public void OnceThePlayerIsDeadTheCameraFollowsTheHead () {
		Example.Start();
		// Only a clone can be found by this tag. At 3 units a second, physics moves it 0.06 a
		// frame, which makes 3 units over the 50 frames of Run(1).
		GameObject head = Host.Prefab("head");
		head.tag = "PlayerHead";
		head.AddComponent<Rigidbody2D>().velocity = new Vector2(3, 0);
		PlayerController.Instance().deathGore = new[] { head.transform };
		PlayerController.Instance().KillPlayer();
		Host.Run(1);
		Transform thrown = GameObject.FindGameObjectWithTag("PlayerHead").transform;
		Transform rig = GameObject.Find("cameraRig").transform;
		Assert.Equal(3, thrown.position.x, 0.1);
		Assert.Equal(thrown.position.x, rig.position.x, 0.001);
		Assert.Equal(thrown.position.y, rig.position.y, 0.001);
	}

	[Fact]
	public void SceneryIsSwitchedOnATimerAndWhenSomethingEnters () {
		GameObject lamp = null, door = null;
		Host.Build(() => {
			lamp = Make("lamp");
			// The lamp is expected to flip every second: still on at 0.5 s, off at 1.1 s, on again
			// at 2.1 s.
			EnvironmentTimedActivate timer = Make("timer").AddComponent<EnvironmentTimedActivate>();
			timer.objectToSwitch = lamp;
			timer.timeToWait = 1;
			door = Make("door");
			door.SetActive(false);
			// The walker's body lets this pair count. At 5 units a second, it is 2.5 along at 0.5
			// s, short of the zone at x 5, and 5.5 along by 1.1 s, past its centre.
			GameObject zone = Make("zone", 5, 0);
			zone.AddComponent<Collider2D>().isTrigger = true;
			zone.AddComponent<EnvironmentTriggerActivate>().activate = door;
			GameObject walker = Make("walker");
			walker.AddComponent<Collider2D>();
			walker.AddComponent<Rigidbody2D>().velocity = new Vector2(5, 0);
		});
		Host.Run(0.5f);
		Assert.True(lamp.activeSelf);
		Assert.False(door.activeSelf);
		Host.Run(0.6f);
		Assert.False(lamp.activeSelf);
		Assert.True(door.activeSelf);
		Host.Run(1);
		Assert.True(lamp.activeSelf);
	}

	static T Effect<T> (string name) where T : Component, new() {
		return Make(name).AddComponent<T>();
	}

	[Fact]
	public void TheCommonEffectsAndRandomAudioDoTheirWork () {
		AnimationCurve bump = new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
		AnimationCurve grow = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		AudioClip[] clips = { new AudioClip(), new AudioClip() };
		GameObject shortLived = null;
		CommonPunchScale punch = null;
		CommonStartScale start = null;
		Renderer flash = null;
		Transform rotor = null, mover = null, locked = null, copier = null, random = null;
		AudioSource audio = null;
		EnvironmentHit lever = null;
		ParticleSystem sparks = null;
		CommonTriggerSetSprite sign = null;
		Host.Build(() => {
			shortLived = Effect<CommonDestroyAfterTime>("shortLived").gameObject;
			punch = Effect<CommonPunchScale>("punch");
			punch.punchAnim = bump;
			// Punch starts at once. The start scale runs its curve at double speed after a 0.2 s
			// delay, so at 0.4 s it is expected partway.
			punch.onStart = true;
			start = Effect<CommonStartScale>("start");
			start.curve = grow;
			start.timeMultiply = 2;
			start.delay = 0.2f;
			CommonRendererFlash f = Effect<CommonRendererFlash>("flash");
			f.allowFlash = true;
			flash = f.gameObject.AddComponent<Renderer>();
			rotor = Effect<CommonRotate>("rotor").transform;
			rotor.GetComponent<CommonRotate>().rotationVector = new Vector3(0, 0, 90);
			mover = Effect<CommonTranslate>("mover").transform;
			mover.GetComponent<CommonTranslate>().translationVector = new Vector3(1, 0, 0);
			locked = Effect<CommonLockRotation>("locked").transform;
			locked.eulerAngles = new Vector3(0, 0, 45);
			copier = Effect<CommonCopyRotation>("copier").transform;
			copier.GetComponent<CommonCopyRotation>().copy = rotor;
			copier.GetComponent<CommonCopyRotation>().z = true;
			random = Effect<CommonRandomScale>("random").transform;
			random.GetComponent<CommonRandomScale>().randomAmount = 0.5f;
			audio = Effect<AudioSource>("audio");
			audio.gameObject.AddComponent<AudioPlayRandom>().clips = clips;

			lever = Effect<EnvironmentHit>("lever");
			lever.environmentHealth = 1;
			lever.spawnOnDeath = new Transform[0];
			lever.gameObject.AddComponent<CommonInstance>().instance = Host.Prefab("spark").transform;
			sparks = lever.gameObject.AddComponent<ParticleSystem>();
			lever.gameObject.AddComponent<CommonPlayParticles>().particles = new[] { sparks };
			sign = Effect<CommonTriggerSetSprite>("sign");
			sign.gameObject.AddComponent<SpriteRenderer>();
			sign.setTo = new Sprite();
			lever.triggerOnDeath = new MonoBehaviour[] { lever.GetComponent<CommonInstance>(), lever.GetComponent<CommonPlayParticles>(), sign };
		});
		// After 20 frames, 0.4 s, the rotor has turned 36 degrees, the copier matches it, and the
		// locked object is back to 0 from 45.
		Host.Run(0.4f);
		Assert.True(punch.transform.localScale.x > 1.5f);
		Assert.InRange(start.transform.localScale.x, 0.1f, 0.9f);
		Assert.True(flash.enabled);
		Assert.Equal(36, rotor.eulerAngles.z, 0.5);
		Assert.Equal(rotor.eulerAngles.z, copier.eulerAngles.z, 0.001);
		Assert.Equal(0, locked.eulerAngles.z, 0.001);
		Assert.InRange(random.localScale.x, 0.5f, 1.5f);
		Assert.Contains(audio.clip, clips);
		Assert.True(audio.isPlaying);

		// 110 more frames bring the total to 2.6 s, so the mover, at 1 unit a second, is expected
		// at 2.6 and the timed effects have ended.
		Host.Run(2.2f);
		Assert.False(shortLived);
		Assert.Equal(1, punch.transform.localScale.x, 0.001);
		Assert.Equal(1, start.transform.localScale.x, 0.001);
		Assert.False(flash.enabled);
		Assert.Equal(2.6, mover.position.x, 0.01);

		lever.Hit(new Vector2(0, 0), 5);
		Host.Frame();
		Assert.False(lever);
		Assert.True(GameObject.Find("spark(Clone)"));
		Assert.True(sparks.isPlaying);
		Assert.Same(sign.setTo, sign.GetComponent<SpriteRenderer>().sprite);
	}

	[Fact]
	public void ARendererFlashStopsWhenFlashingIsNoLongerAllowed () {
		CommonRendererFlash flash = null;
		Host.Build(() => {
			flash = Effect<CommonRendererFlash>("prompt");
			flash.gameObject.AddComponent<TextMesh>();
			flash.isText = true;
			flash.flashTime = 0.1f;
			flash.flashOffTime = 0.1f;
		});
		TextMesh text = flash.GetComponent<TextMesh>();
		Host.Frame();
		Assert.Equal(0, text.color.a);
		flash.allowFlash = true;
		// Math.Round turns 2.5 frames into 2, the even one, which is well inside the 0.1 s on
		// time.
		Host.Run(0.05f);
		Assert.Equal(1, text.color.a);
		flash.allowFlash = false;
		// After these 10 frames, no on phase is expected to come back, which the 50 frames below
		// check one by one.
		Host.Run(0.2f);
		for (int i = 0; i < 50; i++) {
			Host.Frame();
			Assert.Equal(0, text.color.a);
		}
	}
}
