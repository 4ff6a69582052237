/*
 * Alternates rain on and off using the counter t. Off spells last 30 to 179 whole seconds. On
 * spells after the first last 30 to 59 seconds, and the first can last up to 179. While rain is
 * on, both particle systems play unless the camera is underwater, and the audio plays at full
 * volume. While it is off, the volume is zero.
 */
using UnityEngine;

public class Rain : MonoBehaviour {
	public Transform trCamera;
	public ParticleSystem prain;
	public ParticleSystem prain2;
	private float t = 0;
	public bool on = true;
	public AudioSource aus;
	public float timer = 0.25f;
	public UnderwaterCamera underwater;
	

	// Use this for initialization
	void Awake () {
		underwater = FindObjectOfType<UnderwaterCamera>();
		// The integer overload excludes 180, so the first on spell lasts 30 to 179 seconds.
		timer = Random.Range(30,180);
	}
	void SetEmission(bool value)
	{
		
		
	}
	
	// Update is called once per frame
	void Update () {
		t+=Time.deltaTime;
		if (on){
			if (underwater.isUnder){
				prain.Stop();
				prain2.Stop();
				prain.enableEmission = false;
				prain2.enableEmission = false;
				prain.gameObject.SetActive(false);
			}else{
				prain.gameObject.SetActive(true);
				prain.Play();
				prain2.Play();
				prain.enableEmission = true;
				prain2.enableEmission = true;
			}
			// Only prain follows the camera, at a fixed height of 195; prain2 keeps its own
			// position.
			prain.transform.position = new Vector3(trCamera.position.x,195, trCamera.position.z);

			aus.volume = 1;
			if (t>=timer){
			t = 0;
			timer = Random.Range(30,180);
			prain.enableEmission = false;
			prain2.enableEmission = false;
			on = false;
			}
		}else{
			

			if (t>=timer){
				t = 0;
				timer = Random.Range(30,60);
				on = true;
				prain.enableEmission = true;
				prain2.enableEmission = true;
				
			}
			aus.volume = 0;
			
		}

	}
}
