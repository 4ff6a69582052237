/*
 * At random intervals of 30 to 240 seconds by default, shifts the particle system's emission rate
 * ceiling by up to changeValue in either direction, clamped to the intensity range.
 */
using UnityEngine;

[RequireComponent (typeof (ParticleSystem))]
public class WeatherController : MonoBehaviour {
	
	[Header("ChangeWeatherTime")]
	public float minChangeTime = 30;
	public float maxChangeTime = 240;
	[Header("WeatherIntensivity")]
	public float minIntensivity = 0f;
	public float maxIntensivity = 200f;


	public float changeValue = 80;
	private ParticleSystem ps;
	

	private float timer;

	// Use this for initialization
	void Start () {

		ps = GetComponent<ParticleSystem>();
		timer = Random.Range(minChangeTime, maxChangeTime);
		
	}
	
	// Update is called once per frame
	void Update () {
		if (timer>0){
			timer-=Time.deltaTime;
			if (timer < 0){
				timer = Random.Range(minChangeTime, maxChangeTime);	
				// EmissionModule is a struct view, so the curve is edited on a copy and written
				// back through emission.rateOverTime.
				ParticleSystem.EmissionModule emission = ps.emission;
				ParticleSystem.MinMaxCurve curve = emission.rateOverTime;
				
				// With constantMax at 100 and changeValue at 80, the new rate falls between 20 and
				// 180 before clamping.
				float newValue = curve.constantMax + Random.Range(-changeValue, changeValue);
				newValue = Mathf.Clamp(newValue,minIntensivity, maxIntensivity);
				curve.constantMax = newValue;
				emission.rateOverTime = curve;
				print("change Weather to "+newValue);
			}
		}
	}
}
