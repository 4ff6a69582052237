/*
 * Drives a boat from the movement input gathered by Vehicle, with forward force from the vertical
 * axis and turning torque from the horizontal axis.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityStandardAssets.Characters.FirstPerson;

public class VehicleBoat : Vehicle
{
    void FixedUpdate()
    {
        if (inVehicle)
        {
            // Input below 0.3 is ignored as a dead zone on both axes.
            if (Mathf.Abs(movement.y) > .3f)
                rbVehicle.AddForce(transform.forward * speed * movement.y);

            if(Mathf.Abs(movement.x) > .3f)
                rbVehicle.AddTorque(transform.up * speedRot * movement.x);
        }
    }
}
