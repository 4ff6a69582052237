/*
 * Keeps a particle spark stopped until Show plays it, then Update stops it again after sparkTime
 * seconds.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class FireFlare : MonoBehaviour 
{
	public float sparkTime = 0.1f;
	private ParticleSystem particles;
	private float t;

	void Start() 
	{
		particles = GetComponent<ParticleSystem>();
		particles.Stop();
	}

	public void Show() 
	{
		t = sparkTime;
		particles.Play();
	}

	void Update()
	{
		// t stays at zero or below when idle, so nothing happens until Show sets it.
		if (t > 0) {
			t -= Time.deltaTime;
			if (t <= 0) {
				particles.Stop();
			}
		}
	}	
}
