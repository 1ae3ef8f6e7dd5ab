using UnityEngine;

public class CommonInstance : MonoBehaviour {

	public Transform instance;

	public void Trigger () {

		Transform t = Instantiate(instance, transform.position, Quaternion.identity) as Transform;
	}
}
