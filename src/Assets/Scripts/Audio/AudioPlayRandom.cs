/*
 * Picks one random clip for the AudioSource at Start and plays it then if playOnStart is set;
 * Trigger replays that same clip.
 */
using UnityEngine;

public class AudioPlayRandom : MonoBehaviour {

	public AudioClip[] clips;
	public bool playOnStart = true;

	void Start () {

		GetComponent<AudioSource>().clip = clips[Random.Range(0, clips.Length)];
		if (playOnStart)
			GetComponent<AudioSource>().Play();

	}

	void Trigger () {
		GetComponent<AudioSource>().Play();
	}
}
