using UnityEngine;

public class AIMove : MonoBehaviour {

	//units per second along x, the sign is the direction
	public float speed = 2;

	void FixedUpdate () {

		transform.Translate(new Vector3(speed * Time.deltaTime, 0, 0));
	}

	public void ChangeDirection () {

		speed = -speed;
	}
}
