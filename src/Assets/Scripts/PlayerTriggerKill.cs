/*
 * Kills the player through the player controller whenever Trigger is called.
 */
using UnityEngine;

public class PlayerTriggerKill : MonoBehaviour {

	public void Trigger()
	{
		PlayerController.Instance().KillPlayer();
	}
}
