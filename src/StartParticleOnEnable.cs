/*
 * Plays the particle system whenever the object is enabled and stops it when disabled.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class StartParticleOnEnable : MonoBehaviour
{

    private float t;
    public float deactivateAfter = -1;


    void OnEnable()
    {
        // With the default of -1 the first Update already finds t below zero.
        t = deactivateAfter;
        GetComponent<ParticleSystem>().Play();

    }
    
    void Update()
    {
        t -= Time.deltaTime;
        // Once t goes negative, Stop is called again on every following frame.
        if (t < 0)
            GetComponent<ParticleSystem>().Stop();
    }

    void OnDisable()
    {
        GetComponent<ParticleSystem>().Stop();
    }

}
