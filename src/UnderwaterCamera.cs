/*
 * Detects the camera crossing the height of WaterUp and acts once per crossing, guarded by
 * isUnder. Going under cuts the main camera's far plane to 25, sets close fog in fogColorUnder,
 * clears to a solid color, starts the water loop and splash, pauses the main music and invokes
 * onDown. Surfacing restores the far plane and skybox, lets DayNightSurvival reapply its fog,
 * stops the loop and resumes the music.
 */
using UnityEngine;

[RequireComponent (typeof(Camera))]
[RequireComponent (typeof(AudioSource))]
public class UnderwaterCamera : MonoBehaviour {
	public Color fogColorUnder;
	public bool isUnder = false;
	public GameObject WaterUp;
	public GameObject WaterDown;
	public AudioClip splash;
	public UnityEngine.Events.UnityEvent onDown;
	public UnityEngine.Events.UnityEvent onUp;
	private Camera cam;
	private AudioSource waterSound;
	private float originalFarClipPlane;

	// Use this for initialization
	void Start () {
		waterSound = GetComponent<AudioSource>();
		cam = GetComponent<Camera>();
		// Captured at Start so that surfacing can restore it.
		originalFarClipPlane = Camera.main.farClipPlane;
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 position= transform.position;
		if (position.y<=WaterUp.transform.position.y && !isUnder){
			Camera.main.farClipPlane = 25;
			RenderSettings.fogColor = this.fogColorUnder;
			RenderSettings.fogStartDistance = 0;
			RenderSettings.fogEndDistance = 20;
			cam.clearFlags = CameraClearFlags.SolidColor;
			SetUnder(true);
			
			
			waterSound.Play();

			waterSound.PlayOneShot(splash, 0.6f);
			GameController.Instance.soundMain.Pause();
			onDown.Invoke();
		}else if (position.y>WaterUp.transform.position.y && isUnder){
			Camera.main.farClipPlane = originalFarClipPlane;
			cam.clearFlags = CameraClearFlags.Skybox;
			DayNightSurvival.Instance.UpdateFog();
			SetUnder(false);
			waterSound.Stop();
			waterSound.PlayOneShot(splash, 0.3f);
			GameController.Instance.soundMain.Play();
			onUp.Invoke();
		}
	}
	public void SetUnder(bool value) {
		this.isUnder = value;
		GameController.Instance.playerData.barOxygen.gameObject.SetActive (value);
	
		WaterDown.SetActive(value);
	}
}
