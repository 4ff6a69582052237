using UnityEngine;

public class WaterFX : MonoBehaviour {
	public Animator anim;
	public Transform tr;
	public AudioSource sndWaterFX;
	public AudioSource sndSteps;
	public AudioSource sndDamage;
	private PlayerData playerData;
	private Rigidbody rb;
	private float flashTimer;

	// Use this for initialization
	void Awake () {
		rb = GameObject.Find("FPSController").GetComponent<Rigidbody>();
		playerData = GameObject.Find("GameController").GetComponent<PlayerData>();
	}
	
	// Update is called once per frame
	void Update () {
		flashTimer+=Time.deltaTime;
		if (flashTimer>1) flashTimer = 0;
		// Below y 0 counts as underwater here, separate from UnderwaterCamera's surface check.
		if (tr.position.y<0)
		{
			
			if ( rb.useGravity)
			{
				// Energy drains at 10 per second; health loss of 7 per second begins only once
				// energy is below zero.
				playerData.energyCurrent-=10*Time.deltaTime;
				if (playerData.energyCurrent<0) 
				{
					playerData.ChangeHealth(-7*Time.deltaTime, false, true, "drowned");
					// flashTimer is reset to exactly 0 once a second, so the red flash and damage sound
					// fire about once per second.
					if (flashTimer==0){
						GameController.Instance.simpleFader.StartFade(Color.red, 1,1);
						sndDamage.Play();
					}
				}
			}
			if(sndWaterFX.volume==0) sndWaterFX.volume = 1;
			if (sndSteps.volume==1) sndSteps.volume = 0;
		}
		else
		{
		
			if ( sndWaterFX.volume==1) sndWaterFX.volume = 0;			
			if (sndSteps.volume==0) sndSteps.volume = 1;
		}
	}
}
