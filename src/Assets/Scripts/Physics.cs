using UnityEngine;
 
//simulates a physics explosion at the position of the object it's attached to. 
//this is used to push gibs away, but can be used for explosions.
public class PhysicsExplosionForce : MonoBehaviour 
{
	public bool onSelf;
	public float blastAmount = 200;
	public float blastRadius = 5;

	public static void AddExplosionForce(Rigidbody2D body, float explosionForce ,Vector3 explosionPosition, float explosionRadius)
	{
		var dir = (body.transform.position - explosionPosition);
		// Force falls off linearly from full at the centre to zero at the radius and beyond.
		// Example: 200 force, 1 unit away, radius 5 gives 200*0.8 = 160 pushing away from the
		// blast. At the exact centre the direction is zero, so no force is applied.
		float wearoff = Mathf.Clamp(1 - (dir.magnitude/explosionRadius), 0, 1);
		body.AddForce (dir.normalized * explosionForce*wearoff);
	}

	void Start () 
	{
		if(!onSelf)
			AddExplosionForce(PlayerController.Instance().GetComponent<Rigidbody2D>(),blastAmount,transform.position,blastRadius);
		else
		{
			// Shifting the centre by up to 1 unit on each axis sends self-blasted gibs off in
			// random directions.
			AddExplosionForce(GetComponent<Rigidbody2D>(),blastAmount,transform.position - new Vector3(Random.Range(-1f,1f),Random.Range(-1f,1f)),blastRadius);
			GetComponent<Rigidbody2D>().AddTorque(Random.Range(-5,5));
		}
	}
}
