using UnityEngine;

public class InventoryPickupBlood : MonoBehaviour
{
	//fx to spawn after pickup
	public Transform rewardFX;
	// gib to spawn and eat
	public Transform gibToSpawnAtMouth;
	//amount of blood to reward player
	public float rewardBlood = 10;
	
	/// <summary>
	/// Blood is added before the pickup is destroyed. The gib is optional, so leaving
	/// gibToSpawnAtMouth empty skips only the eating effect.
	/// </summary>
	public void Trigger () 
	{
		//give blood to player
		PlayerController.Instance().AddBlood(rewardBlood);
		//spawn fx
		Instantiate(rewardFX,transform.position,Quaternion.identity);
		//spawn gib and eat animation
		if(gibToSpawnAtMouth)
			PlayerController.Instance().EatGib(gibToSpawnAtMouth);
		//destroy pickup
		Destroy(gameObject);
	}
}

public class InventoryRefillAmmo : MonoBehaviour 
{
	
	//fx to spawn after pickup
	public Transform rewardFX;
	
	public void Trigger () 
	{
		//restock player's ammo
		PlayerController.Instance().RestockAmmo();
		//spawn fx
		Instantiate(rewardFX,transform.position,Quaternion.identity);
		//destroy pickup
		Destroy(gameObject);
	}
}
