/*
 * Counts down after each enable, then destroys or deactivates the GameObject.
 */
using UnityEngine;

public class DestroyMeAfter : MonoBehaviour
{
    private float t;
    public float timer = 1f;
    public bool destroy = true;
    void OnEnable()
    {
        // Resetting here gives a reactivated object a full timer again.
        t = timer;
    }

    void Update()
    {
        // Scaled time, so pausing via timeScale halts the countdown.
        t -= Time.deltaTime;
        if (t < 0)
        {
            if (destroy)
            {
                Destroy(gameObject);
            }
            else
            {
                gameObject.SetActive(false);
            }
        }
    }
}
