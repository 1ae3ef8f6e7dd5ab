/*
 * Runs the level that Example.Start builds through the host's frames to check combat: the leg's
 * aim, fire delay and ammo, a pickup, tracer damage, a swapped-in rocket launcher, blast pushes,
 * and an enemy walking and biting. Shoot and ShootUntilGone act as the player, as Example.Play
 * does: they hold the left button and aim each frame at the first live target. Objects added
 * mid-test go inside Host.Build, so they wake only after their fields are set. Spawned copies are
 * found by their "(Clone)" names, because Host.Prefab roots are never found.
 */
using UnityEngine;
using Xunit;

public class CombatTests : Scene {

	static WeaponController LegWeapon () {
		return GameObject.Find("leftLeg").GetComponent<WeaponFire>().spawnedWeapon.GetComponent<WeaponController>();
	}

	/// <summary>
	/// Holds the button for round(seconds / 0.02) frames, so 0.5 s gives 25 frames and 0.06 s gives
	/// 3. Releasing at the end changes held but not heldBefore, which only Input.EndFrame copies.
	/// So calls with no frame between them read as one long hold, with a single button-down edge.
	/// </summary>
	static void Shoot (float seconds) {
		Input.SetMouseButton(0, true);
		for (int i = 0; i < System.Math.Round(seconds / 0.02f); i++) {
			Example.Aim();
			Host.Frame();
		}
		Input.SetMouseButton(0, false);
	}

	static void ShootUntilGone (Object target) {
		for (int i = 0; i < 500 && target; i++)
			Shoot(0.02f);
	}

	[Fact]
	public void TheLegAimsAtTheMouseAndFiresItsSavedWeaponWithFlashAndParticles () {
		Example.Start();
		WeaponController gun = LegWeapon();
		gun.effects.muzzleFlash = Host.Prefab("flash").transform;
		gun.effects.playParticles = gun.gameObject.AddComponent<ParticleSystem>();
		// The 25 frames of 0.02 s each meet the tracer gun's 0.1 s fireDelay from BuildMenu about
		// five times, hence the 4 to 6 range below.
		Shoot(0.5f);

		int shots = PlayerController.Instance().bulletsFired;
		Assert.Equal(PlayerPrefs.GetInt("WEAPON_INDEX_LEFTLEG"), gun.weaponIndex);
		Assert.Equal(180, GameObject.Find("leftLeg").transform.localEulerAngles.z, 0.5);
		Assert.InRange(shots, 4, 6);
		Assert.Equal(50 - shots, gun.ammo);
		Assert.Equal(gun.ammo.ToString(), GuiAmmoCounterController.Instance().leftLegCounter.text);
		// Prefabs themselves are never found, so finding this copy shows the flash was spawned
		// under the gun.
		Assert.Same(gun.transform, GameObject.Find("flash(Clone)").transform.parent);
		Assert.True(gun.effects.playParticles.enableEmission);

		InventoryRefillAmmo refill = null;
		// Placed one unit from the player, who sits at the origin, so it can be picked up in the
		// next frame's physics step.
		Host.Build(() => {
			refill = Pickup<InventoryRefillAmmo>("ammo", 1, 0);
			refill.rewardFX = Host.Prefab("sparkle").transform;
		});
		Host.Frame();
		Assert.False(refill);
		Assert.Equal(50, gun.ammo);
	}

	[Fact]
	public void NoShotOutsideTheLegsRangeNorBeforeTheDelayNorWithAnEmptyWeapon () {
		Example.Start();
		PlayerController player = PlayerController.Instance();
		Input.SetMouseButton(0, true);
		// The 1024×768 screen centres on (512, 384), so y 700 aims well above the player, away
		// from the 90 to 270 degree range BuildLevel gives the leg.
		Input.mousePosition = new Vector3(512, 700, 0);
		Host.Run(0.5f);
		Assert.Equal(0, player.bulletsFired);

		while (player.bulletsFired == 0)
			Shoot(0.02f);
		// 3 frames, 0.06 s, fall short of the 0.1 s fireDelay, so there is no second shot. The
		// next 3 frames bring 0.12 s, past the delay, so exactly one more shot follows.
		Shoot(0.06f);
		Assert.Equal(1, player.bulletsFired);
		Shoot(0.06f);
		Assert.Equal(2, player.bulletsFired);

		WeaponController gun = LegWeapon();
		gun.ammo = 0;
		AudioSource sound = gun.GetComponent<AudioSource>();
		sound.loop = true;
		Shoot(0.5f);
		Assert.Equal(2, player.bulletsFired);
		Assert.False(sound.isPlaying);
	}

	[Fact]
	public void TracersBreakTheCrateThenKillTheEnemyWithGoreBloodAndShake () {
		Example.Start();
		EnvironmentHit crate = GameObject.Find("crate").GetComponent<EnvironmentHit>();
		crate.spawnOnDeath = new[] { Host.Prefab("debris").transform };
		CommonTriggerSetSprite sign = null;
		Host.Build(() => {
			sign = Make("sign").AddComponent<CommonTriggerSetSprite>();
			sign.gameObject.AddComponent<SpriteRenderer>();
			sign.setTo = new Sprite();
		});
		crate.triggerOnDeath = new MonoBehaviour[] { sign };
		AIController enemy = GameObject.Find("enemy").GetComponent<AIController>();
		enemy.goreTransforms = new[] { Host.Prefab("gore").transform };

		Shoot(0.02f);
		Assert.True(GameObject.FindGameObjectWithTag("Tracer"));
		Assert.Equal(25, crate.currentEnvironmentHealth);
		ShootUntilGone(crate);
		Assert.True(GameObject.Find("debris(Clone)"));
		Assert.Same(sign.setTo, sign.GetComponent<SpriteRenderer>().sprite);

		ShootUntilGone(enemy);
		Assert.True(GameObject.Find("gore(Clone)"));
		Assert.True(GameObject.Find("hitFX(Clone)"));
		Assert.Equal(20, PlayerController.Instance().bloodConsumed);
		Assert.True(PlayerCameraShake.Instance().shakeAmount > 10);
	}

	//weapon 2: a rocket launcher; its spawn spot turns the rocket's right down the leg
	static void ArmRocketLauncher () {
		GameObject rocket = Host.Prefab("rocket");
		rocket.AddComponent<Rigidbody2D>();
		rocket.AddComponent<Collider2D>().radius = 0.5f;
		WeaponRocket flight = rocket.AddComponent<WeaponRocket>();
		flight.spawnExplosion = Host.Prefab("explosion").transform;
		EnvironmentExplode blast = rocket.AddComponent<EnvironmentExplode>();
		blast.damageRadius = 3;
		flight.triggerOnExplosion = new MonoBehaviour[] { blast };

		GameObject launcher = Host.Prefab("weapon_2");
		GameObject spot = Host.Prefab("spawnSpot", launcher.transform);
		spot.transform.localEulerAngles = new Vector3(0, 0, 270);
		WeaponFireProjectile fire = launcher.AddComponent<WeaponFireProjectile>();
		fire.projectile = rocket.transform;
		fire.spawnSpot = spot.transform;
		fire.audioSource = launcher.AddComponent<AudioSource>();

		GlobalController.Instance().allWeapons = new[] { GlobalController.Instance().allWeapons[0], Example.Weapon(launcher, 2, fire, 1) };
		PlayerPrefs.SetInt("WEAPON_INDEX_LEFTLEG", 2);
		// The first frame ends by loading the level again, and the second runs Start on the new
		// scene's scripts, as in Example.Start.
		Application.LoadLevel(Example.Level);
		Host.Frame();
		Host.Frame();
	}

	[Fact]
	public void ARocketPassesThePlayerThenExplodesOnTheCrateBreakingTheSceneryAround () {
		Example.Start();
		ArmRocketLauncher();
		EnvironmentHit barrel = null, far = null;
		Host.Build(() => {
			// The barrel is about 2.2 units from the crate at (0, -4), and far is about 6.1,
			// against a damageRadius of 3. With 1000 health, the barrel can only go through
			// destroyOnRadiusDamage. With 1 health, far would break on any damage.
			barrel = Make("barrel", 2, -3).AddComponent<EnvironmentHit>();
			barrel.environmentHealth = 1000;
			barrel.destroyOnRadiusDamage = true;
			far = Make("far", 6, -3).AddComponent<EnvironmentHit>();
			far.environmentHealth = 1;
		});
		Shoot(0.02f);
		Host.Frame();
		GameObject rocket = GameObject.Find("rocket(Clone)");
		Assert.True(rocket);

		Host.Run(1);
		Assert.False(rocket);
		Assert.True(GameObject.Find("explosion(Clone)"));
		Assert.False(GameObject.Find("crate"));
		Assert.False(barrel);
		Assert.True(far);
		Assert.Equal(1, PlayerController.Instance().bulletsFired);
	}

	[Fact]
	public void BlastsPushThePlayerAwayUpToTwentyAndThrowGibs () {
		Example.Start();
		Rigidbody2D body = PlayerController.Instance().rigidbody2D;
		Host.Build(() => Make("farBlast", 0, -10).AddComponent<PhysicsExplosionForce>());
		Host.Frame();
		Assert.Equal(0, body.velocity.y, 0.001);

		Host.Build(() => Make("blast", 0, -1).AddComponent<PhysicsExplosionForce>());
		Host.Frame();
		Assert.Equal(0, body.velocity.x, 0.001);
		Assert.Equal(3.2, body.velocity.y, 0.001);

		Host.Build(() => Make("bigBlast", 0, -2).AddComponent<PhysicsExplosionForce>().blastAmount = 100000);
		Host.Frame();
		Assert.Equal(20, body.velocity.magnitude, 0.001);

		Rigidbody2D gib = null;
		Host.Build(() => {
			GameObject g = Make("gib", 5, 5);
			gib = g.AddComponent<Rigidbody2D>();
			g.AddComponent<PhysicsExplosionForce>().onSelf = true;
		});
		Host.Frame();
		Assert.True(gib.velocity.magnitude > 0);
	}

	[Fact]
	public void EnemiesWalkTurnAtMarkersAndBiteThePlayerNearby () {
		Example.Start();
		AIMove walker = GameObject.Find("enemy").GetComponent<AIMove>();
		// AIMove moves 0.1 a frame at speed 5, so the 50 frames of Run(1) cover 5 units. Turning
		// after d units ends at 2d − 5, so the expected −2.5 to −1.5 means a turn after 1.25 to
		// 1.75 units.
		walker.speed = 5;
		Host.Build(() => {
			GameObject marker = Make("marker", 3, -8);
			marker.AddComponent<Collider2D>().isTrigger = true;
			marker.AddComponent<AIChangeDirection>();
		});
		Host.Run(1);
		Assert.Equal(-5, walker.speed);
		Assert.InRange(walker.transform.position.x, -2.5f, -1.5f);

		walker.speed = 0;
		// The enemy is 1.5 from the player, inside the 1.8 their radii of 1 and 0.8 add up to. The
		// pair was apart before, so the next frame sends OnCollisionEnter2D to both.
		walker.transform.position = new Vector3(0, -1.5f, 0);
		PlayerController player = PlayerController.Instance();
		float blood = player.bloodLevel;
		Host.Frame();
		Assert.True(player.redOverlay.enabled);
		Assert.Equal(blood - 5.1, player.bloodLevel, 0.01);
		Assert.True(PlayerCameraShake.Instance().shakeAmount > 25);

		Host.Run(0.5f);
		Assert.False(player.redOverlay.enabled);
		Assert.Equal(blood - 7.6, player.bloodLevel, 0.01);
		Host.Run(0.6f);
		Assert.Equal(blood - 15.6, player.bloodLevel, 0.01);
	}
}
