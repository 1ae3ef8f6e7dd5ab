/*
 * Trigger swaps this object's SpriteRenderer sprite for setTo.
 */
using UnityEngine;

public class CommonTriggerSetSprite : MonoBehaviour {

	public Sprite setTo;

	public void Trigger () {

		GetComponent<SpriteRenderer>().sprite = setTo;
	}
}
