/*
 * Flickers the fire light every frame and, while a Player-tagged collider is inside this trigger,
 * sets GameController's canCook; enabling it reactivates the fire objects and bottom border.
 */
using System;
using UnityEngine;

public class FireLightScript : MonoBehaviour
{
	public Light fireLight;
	private float random;
	public GameObject[] fireObjects;
	public Collider botBorder;

	public float minIntensity=0.25f;
	public float maxIntensity=0.5f;

    void OnEnable()
    {
        foreach (GameObject g in fireObjects)
        {
            g.SetActive(true);
        }
        botBorder.gameObject.SetActive(true);
    }
    void Update()
	{
		random = UnityEngine.Random.Range (0.0F,150F);
		// Perlin noise, roughly 0 to 1, picks the intensity between the limits; with the defaults,
		// noise 0.5 gives 0.375.
		float noise=Mathf.PerlinNoise(random,Time.time);
		fireLight.GetComponent<Light>().intensity=Mathf.Lerp(minIntensity,maxIntensity,noise);
	}

    private void OnTriggerEnter(Collider coll) {
		if(coll.CompareTag("Player")){
			GameController.Instance.canCook=true;
		}
	}
	private void OnTriggerExit(Collider coll) {
		if(coll.CompareTag("Player")){
			GameController.Instance.canCook=false;
		}
	}

}
