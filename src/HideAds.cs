/*
 * On Start, activates or deactivates its GameObject according to AdSettings.Ads.
 */
using UnityEngine;

public class HideAds : MonoBehaviour {
	void Start () {
		gameObject.SetActive (AdSettings.Ads);
	}
}
