/*
 * Rocks the object back and forth about its local x axis.
 */
using UnityEngine;

public class SimpleRotate : MonoBehaviour
{
    public float range = 0.035f;
    public float speed = 1f;

    void Update()
    {
        // Scaled by timeScale, so it stops when the game is paused, and at normal speed each frame
        // turns at most range degrees.
        transform.Rotate((Mathf.Sin(Time.time * speed) * range) * Time.timeScale, 0, 0, Space.Self);
    }
}
