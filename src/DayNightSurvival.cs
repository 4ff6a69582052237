/*
 * Runs a day-night cycle by advancing an angle, stime, in degrees each frame. Every
 * updateTimeEvery seconds, UpdateTime turns that angle into an hour and minute, counts days,
 * rotates the sun, and blends light, ambient, fog and skybox values from a 0-1 brightness factor,
 * time. Fog is skipped while the player camera is underwater. UnderwaterCamera calls UpdateFog
 * when the player surfaces.
 */
using System.Collections.Generic;using UnityEngine.UI;
using UnityEngine;

public class DayNightSurvival : MonoBehaviour
{
	private static DayNightSurvival _instance;	
	[Header("Fog")]
	public Color fogDayColor;	
	public Color fogNightColor;	
	public AnimationCurve startFogCurve;
	public AnimationCurve endFogCurve;	
	
	[Header("Day colors")]
	public Color colorDay = Color.white;
	public Color colorNight = Color.black;
	public Color colorAmbDay = Color.white;
	public Color colorAmbNight = Color.black;
	
	[Header("Stats")]
	public int currentDay = 0;
	public float speed = 10.0f;
	public float time = 1.0f;
	public float maxIntensity = 1.0f;
	public int offsetDayInGrad = 180;
	public float stime = 0;
	[Header("Other")]
	public float updateTimeEvery;
	private float updateTimer = 0.1f;
	
	public RectTransform dayNightIndicator;
	public Light sun;
	public Material skybox;
	public Text dayCounter;
	public int h;
	public int m;		
	private int prevh;
	private Color sunColor;
	private float rx;
	private float ry;
	private Color ambColor;
	private bool oneshot = false;
	
	public static DayNightSurvival Instance {
		get {
			if (_instance == null) {
				_instance = GameObject.FindObjectOfType<DayNightSurvival> ();
			}
			return DayNightSurvival._instance;
		}
	}
	void Awake()		
	{
		// Keeps the starting x and y tilt so that UpdateTime only changes z.
		rx = transform.rotation.eulerAngles.x;
		ry = transform.rotation.eulerAngles.y;
		
	}
	
	public float GetDayTime(){
		return this.speed * 4000;
	}
	
	public void AddTime(float dayFraction){
		// dayFraction is a fraction of a full day; 0.25 advances a quarter turn, 90 degrees.
		stime+=dayFraction*360;
		if (stime > 360) stime -= 360;
	}
	void Update()
	{
		this.stime += Time.deltaTime * speed; 
		// Wraps to 0 instead of subtracting 360, so any overshoot past 360 is dropped.
		if (this.stime > 360) this.stime = 0;
		
		updateTimer += Time.deltaTime;
		if (updateTimer >= updateTimeEvery) UpdateTime();
	}
	
	public void UpdateTime(){
		updateTimer = 0;
		prevh = this.h;
		// Shifts by offsetDayInGrad, truncates to whole degrees and counts 15 degrees per hour:
		// stime 90 with offset 180 gives 270/15 = 18, so h is 18 and m is 0.
		float t=(int)(stime+offsetDayInGrad)%360/15f;
		this.h = Mathf.FloorToInt(t);
		this.m = (int)((t*60)-(this.h*60));
		// The hour falling, for example from 23 to 0, marks a new day.
		if (prevh>this.h){
			currentDay++;
			LootJournal.Instance.AddText(currentDay.ToString()+" days");
		}
		dayCounter.text = "DAY "+currentDay.ToString();
		// time still holds the value from the previous update here, because it is recomputed
		// below.
		if (time<0.5f) dayCounter.text+=" Night";
		else dayCounter.text+=" Day";
		// rotate the sun
		transform.rotation = Quaternion.Euler(rx, ry, this.stime);	
		
		// Brightness is 1 at stime 0 or 360 and 0 at 180; stime 90 gives 0.5.
		time = Mathf.Abs((stime-180)/180);
		
		
		// intensity
		sun.intensity = this.time * this.maxIntensity;			
		
		// colors
		sunColor = this.colorDay * time + this.colorNight * (1-time);
		sun.color = sunColor;
		ambColor = this.colorAmbDay * time + this.colorAmbNight * (1-time);
		RenderSettings.ambientLight = ambColor;
		if (!GameController.Instance.playerData.underwaterCamera.isUnder) UpdateFog();
		if (skybox != null){
			skybox.SetFloat( "_Exposure", 0.2f+0.8f*time );
			// Cosine ease: time 0 gives blend 0, time 0.5 gives 0.5 and time 1 gives 1.
			float blend = Mathf.Cos((time-1.0f)*Mathf.PI)/2+0.5f;			
			skybox.SetFloat( "_Blend", blend );
		}
		
		dayNightIndicator.rotation = Quaternion.Euler(0,0,180-stime);
	}
	
	
	
	/// <summary>
	/// Quadratic ease-in-out; with start 0, change 1 and duration 1, an input of 0.5 maps to 0.5
	/// and an input of 1 maps to 1.
	/// </summary>
	float EaseInOut(float time, float startTime, float changeValue, float duration)
    {
		time /= (duration / 2);
	    if (time < 1)
		return changeValue / 2 * time*time + startTime;
	    time--;
	    return -changeValue / 2 * (time * (time - 2) - 1) + startTime;
    }
	public void UpdateFog() {
		
		
		float lerp = EaseInOut(time,0,1,1);
		RenderSettings.fogColor = fogDayColor*lerp+(1.0f-lerp)*fogNightColor;
		RenderSettings.fogStartDistance = (startFogCurve.Evaluate(1-time));
		RenderSettings.fogEndDistance = (endFogCurve.Evaluate(1-time));
	}
}
