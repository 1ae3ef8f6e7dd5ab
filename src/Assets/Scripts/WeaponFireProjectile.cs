/*
 * Fire plays the sound unless it is already playing, adds camera shake, and spawns the projectile
 * at spawnSpot. For looping audio it also starts a coroutine that stops the sound once the left
 * mouse button is released. Stop only halts looping audio.
 */
using UnityEngine;
using System.Collections;

public class WeaponFireProjectile : MonoBehaviour
{
	public float distance = 1000.0f;
	public Transform projectile;
	public Transform spawnSpot;
	public float shakeCamera;
	public AudioSource audioSource;
	Vector3 tracerStartScale;

	void Awake()
	{
		tracerStartScale = spawnSpot.localScale;
	}

	IEnumerator WaitForAudioRelease()
	{
		while (Input.GetMouseButton (0)) {
			yield return null;
				}
		if (audioSource.isPlaying) {
			audioSource.Stop();
		}
	}


	public void Stop()
	{
		if (audioSource.isPlaying && audioSource.loop) {
			audioSource.Stop();
		}
	}

	public void Fire()
	{
		if (audioSource.loop) {
						StartCoroutine (WaitForAudioRelease ());
				}
		//play sound
		if (!audioSource.isPlaying) {
			audioSource.Play();
		}
		
		if (shakeCamera != 0.0f) {
			PlayerCameraShake.Instance().shakeAmount += shakeCamera;		
		}


			Instantiate(projectile, spawnSpot.position, spawnSpot.rotation);			
				
				

	}

		
}
