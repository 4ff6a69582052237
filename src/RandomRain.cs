using UnityEngine;

public class RandomRain : MonoBehaviour {
	private float t = 0;	
	private Rain rain;
	public float timer = 60;

	// Use this for initialization
	void Awake () {
			rain = GetComponent<Rain>();
		
	}
	
	// Update is called once per frame
	void Update () {
		t+=Time.deltaTime;
		if (t>timer){
			t = 0;
			
			// Flips the Rain component's state itself; Rain also runs its own timer, so both
			// change it.
			rain.on = !rain.on;
			if (rain.on) timer = Random.Range(20f, 60f);
			else  timer = Random.Range(60f, 240f);
		}
	}
}
