/*
 * Hides its object three seconds after each enable, counting down by frame time.
 */
using UnityEngine;

public class DeltaText: MonoBehaviour {
    float timer = 3;

	void OnEnable () {
	  timer = 3;
	}
	
	// Update is called once per frame
	void Update () {
	  timer -= Time.deltaTime;
	  if(timer <= 0)
     gameObject.SetActive(false);
	}
}
