/*
 * Holds one weapon's ammo and fire cooldown and plays its fire effects. Fire only acts once the
 * cooldown has run out. It then adds the configured delay, triggers the animation, muzzle flash
 * and particles, starts "Fire" on fireScript, and counts the shot. FixedUpdate counts the cooldown
 * down and turns the particles off once it is no longer positive.
 */
using UnityEngine;

public class WeaponController : MonoBehaviour {

	public int weaponIndex;
	public int startAmmo = 50;
	public Animator anim;
	public float attachmentVisualScale = 1.0f;
	public Sprite icon;
	public Sprite attachmentVisual;

	[HideInInspector]
	public int ammo;

	[System.Serializable]
	public class Effects
	{
		public Transform muzzleFlash;
		public ParticleSystem playParticles;
	}

	[System.Serializable]
	public class Properties
	{
		public float fireDelay = 0.05f;

	}

	public Effects effects;
	public Properties properties;

	public MonoBehaviour fireScript;

	private float fireDelay;
	// Use this for initialization
	void Start () {
		ammo = startAmmo;
	}
	
	public void Stop()
	{
		fireScript.StartCoroutine ("Stop");
	}

	public void Fire()
	{
		// FixedUpdate can leave fireDelay slightly below zero, so adding the delay here keeps the
		// firing rate close to one shot per properties.fireDelay.
		if (fireDelay < 0.0001f) {
			if(ammo > 0)
			{
				fireDelay += properties.fireDelay;
				if(anim)
				{
					anim.SetTrigger("Fire");
				}
				//play animation of weapon with trigger
				if(effects.muzzleFlash)
				{
					Transform flash = Instantiate(effects.muzzleFlash, transform.position, transform.rotation) as Transform;
					// The muzzle flash is parented to the weapon so that it follows the weapon's
					// movement.
					flash.parent = this.transform;
				}
				if(effects.playParticles)
				{
					effects.playParticles.enableEmission = true; // turning this on can play them
				}
				fireScript.StartCoroutine("Fire");
				ammo--;
				PlayerController.Instance().bulletsFired++;
			}
			else
			{
				// With no ammo left, a fire request stops the weapon instead.
				Stop ();
			}
		}
	}



	void FixedUpdate () {
		if (fireDelay > 0.0f) {
			fireDelay -= Time.deltaTime;
		}
		else{
			if(effects.playParticles)
			{
				effects.playParticles.enableEmission = false;
			}
		}
	}
}
