/*
 * Moves the player in a straight line between two points at a fixed pace. StartTravel picks the
 * direction, turns off gravity, snaps the player to the start and records the start time. Update
 * then places the player each frame until the trip ends.
 */
using UnityEngine;

public class Ladder : MonoBehaviour
{
    public float travelTime;
    public Transform downPoint;
    public Transform upPoint;

    private Transform from;
    private Transform to;
    private float progress;
    private float startedTime;
    private Transform player;

    private bool isClimb;

    public void StartTravel(bool toDown)
    {
        if (toDown)
        {
            from = upPoint;
            to = downPoint;
        }
        else
        {
            from = downPoint;
            to = upPoint;
        }
        isClimb = true;
        player = (GameController.Instance.playerController).transform;
        player.GetComponent<Rigidbody>().useGravity = false;
        player.position = from.position;
        startedTime = Time.time;
        progress = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if (isClimb)
        {
            // Fraction of the trip done, for example with travelTime 2, one second in gives 0.5,
            // the midpoint.
            progress = (Time.time - startedTime) / travelTime;
            player.position = from.position + (to.position - from.position) * progress;

            // Progress can pass 1 on the last frame, so the player is snapped exactly onto the end
            // point and gravity returns.
            if (progress > 1)
            {
                isClimb = false;
                player.GetComponent<Rigidbody>().useGravity = true;
                player.position = to.position;
            }
        }
    }
}
