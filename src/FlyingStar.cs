/*
 * Moves an object toward a target each frame after Shoot stores the start distance, and destroys
 * it once the squared distance drops to 50 or less.
 */
using UnityEngine;

public class FlyingStar : MonoBehaviour
{
    public Transform target;
    public float speedMultiplier;
    public AnimationCurve speed;

    float length;

    public void Shoot(Transform target)
    {
        this.target = target;
        Vector3 vector = target.position - transform.position;
        length = vector.magnitude;
    }

    private void Update()
    {
        if (target)
        {
            Vector3 vector = target.position - transform.position;
            if (vector.sqrMagnitude > 50)
            {
                // The curve input is the travel progress: a start distance of 100 and a current
                // distance of 50 give 1 - 2500/100/100 = 0.75.
                transform.position += vector.normalized * speed.Evaluate(1 - (vector.sqrMagnitude / length / length)) * speedMultiplier;
            }
            else
            {
                Destroy(gameObject);
            }
        }
    }
}
