/*
 * Holds a fill image and a parent object and caches the shared weapon controller at Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ClockWiseFillArea : MonoBehaviour {

	public Image fillArea;
	WeaponController wc;
	public GameObject parent;

	void Start(){
		wc = GameController.Instance.weaponController;
	}
}
