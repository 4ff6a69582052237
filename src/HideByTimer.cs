/*
 * Counts timer down, in scaled or unscaled time, then destroys or deactivates the object.
 */
using UnityEngine;

public class HideByTimer : MonoBehaviour {

	public bool isDestroy;
	public bool isUnscaledDeltaTime;
	public float timer = 1f;
	float t;
	void Awake() {
	  t = timer;
	}
	void Update() {
	  if (t > 0) {
		if (isUnscaledDeltaTime) {
		  t -= Time.unscaledDeltaTime;
		}
		else {
		  t -= Time.deltaTime;
		}
		if (t <= 0) {
		  // Resetting t means a deactivated object counts down again after being reactivated,
		  // since Awake runs only once.
		  t = timer;
		  if (isDestroy) {
			Destroy(gameObject);
		  }
		  else {
			gameObject.SetActive(false);
		  }
		}
	  }
	 }
}
