/*
 * Cuts the player's swim speed to a twentieth inside this trigger and restores it on exit.
 */
using UnityEngine;

public class WaterSwimBarrier : MonoBehaviour
{
    private void OnTriggerEnter (Collider col)
    {
        if (col.CompareTag ("Player")) {
            GameController.Instance.playerController.fps.m_SwimSpeed *= 0.05f;
        }
    }

    private void OnTriggerExit (Collider col)
    {
        if (col.CompareTag ("Player")) {
            // 20 undoes the 0.05 factor, so an enter followed by an exit restores the speed, up to
            // float rounding.
            GameController.Instance.playerController.fps.m_SwimSpeed *= 20f;
        }
    }
}
