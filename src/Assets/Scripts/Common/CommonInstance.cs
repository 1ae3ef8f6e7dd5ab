/*
 * Trigger spawns the instance prefab at this object's position with no rotation.
 */
using UnityEngine;

public class CommonInstance : MonoBehaviour {

	public Transform instance;

	public void Trigger () {

		Instantiate(instance, transform.position, Quaternion.identity);
	}
}
