/*
 * Fires hitscan shots. Fire handles audio and camera shake, then casts one 2D ray per bullet from
 * this object along spawnSpot's down direction with random spread. It damages any environment or
 * enemy it hits and shows a tracer stretched to the hit distance, or to the full range on a miss.
 * Looping audio stops when the mouse button is released or when Stop is called.
 */
using UnityEngine;
using System.Collections;

public class WeaponFireTracer : MonoBehaviour
{
	public float distance = 1000.0f;
	public Transform tracerTransform;
	public float damage = 5.0f;
	public float spray = 1.0f;
	public int bulletsPerShot = 1;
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

		for (int i = 0; i < bulletsPerShot; i ++) {
			// Each bullet turns spawnSpot to a random z angle within plus or minus spray degrees,
			// for example -1 to 1 for a spray of 1, which tilts the ray cast on the next line.
			spawnSpot.localEulerAngles = new Vector3 (0.0f, 0.0f, Random.Range (-spray, spray));
			RaycastHit2D hit = Physics2D.Raycast (new Vector2 (transform.position.x, transform.position.y), -spawnSpot.up, distance);
			
			if (hit) {
				Vector2 origin = transform.position;

				
				
				// The tracer length is measured from this object's position, which is the same
				// point the ray starts from.
				StartCoroutine (TracerFX (Vector2.Distance (origin, hit.point)));
				
				
				
				if (hit.transform.tag == "Environment") {
					hit.transform.GetComponent<EnvironmentHit> ().Hit (hit.point, damage);
						}
				
				if (hit.transform.tag == "Enemy") {
					
					hit.transform.GetComponent<AIController> ().DoDamage (damage, hit.point);
								
						}
				
				
				// hit ai if ai tag else hit wall if wall tag else whatever
			} else {
				StartCoroutine (TracerFX (distance));
			}
				}
	}

	IEnumerator TracerFX(float distance)
	{
		if (tracerTransform) {
			Transform newTracer = Instantiate( tracerTransform, Vector3.zero, Quaternion.identity ) as Transform;
			newTracer.parent = spawnSpot;
			newTracer.localPosition = Vector3.zero;
			newTracer.localEulerAngles = Vector3.zero;
				//scale tracer by the distance
				//this tracer must be uniform!
			newTracer.localScale = new Vector3 (newTracer.localScale.x, distance, newTracer.localScale.z);
			// Unparenting leaves the tracer where it was spawned while the weapon keeps moving
			// during the 0.03 seconds before it is destroyed.
			newTracer.parent = null;
			yield return new WaitForSeconds (0.03f);
			Destroy(newTracer.gameObject);
		}
		else {
			yield return null;
		}
	}
}
