/*
 * Switches the global hard mode on or off when triggered, depending on activateHard.
 */
using UnityEngine;

public class PlayerSetSkill : MonoBehaviour
{
	public bool activateHard;

	public void Trigger()
	{
		if (activateHard) {
			GlobalController.Instance().ActivateHardMode();
		}
		else {
			GlobalController.Instance().DeactivateHardMode();
		}
    }
}
