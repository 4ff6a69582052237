using UnityEngine;

/// <summary>
/// On the player: inWater is true while the player is inside a trigger on the Water layer.
/// JumpButton is the on-screen jump button, hidden while the player rides a vehicle.
/// </summary>
public class SwimmingController : MonoBehaviour
{
    public GameObject JumpButton;
    public bool inWater;

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == LayerMask.NameToLayer("Water"))
            inWater = true;
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.layer == LayerMask.NameToLayer("Water"))
            inWater = false;
    }
}
