using UnityEngine;

/// <summary>
/// Fishing rod tip; its collider starts disabled and trigger hits do nothing yet.
/// </summary>
public class Fishing : MonoBehaviour 
{
	public Weapon fishingRodWeapon;

	//// The collider
	public Collider tipCollider;

	//// The layer containing the water
	public string waterLayerName = "Water";

	//// Use this for initialization
	void  Start ()
	{
		if(tipCollider == null)
		{
			tipCollider = GetComponent<Collider>();
		}
		tipCollider.enabled = false;
	}
	void OnTriggerEnter (Collider other) 
	{
	}
}
