/*
 * Sets the player's nearFire flag while a Player-tagged collider is inside this trigger and clears
 * the flag when it leaves.
 */
using UnityEngine;

public class CampfireZone : MonoBehaviour
{
    public float radiationResistance = 10;
    
    private void OnTriggerEnter(Collider coll)
    {
        if (coll.tag == "Player")
        {
            GameController.Instance.playerData.nearFire = true;
        }
    }

    private void OnTriggerExit(Collider coll)
    {
        if (coll.tag == "Player")
        {
            GameController.Instance.playerData.nearFire = false;
        }
    }
}
