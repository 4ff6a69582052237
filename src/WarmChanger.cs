/*
 * Warms the player at warmValue per second while the player's collider stays inside this object's
 * trigger.
 */
using UnityEngine;

public class WarmChanger : MonoBehaviour
{
    public float warmValue;
    public bool inArea;
    private PlayerData data;

    private void Start ()
    {
        data = GameController.Instance.playerData;
    }

    private void Update ()
    {
        if(inArea)
        {
            // Scaled by frame time, so a warmValue of 2 over a 0.02 s frame passes 0.04.
            data.ApplyWarm (warmValue * Time.deltaTime);
        }
    }

    private void OnTriggerEnter (Collider col)
    {
        if (col.CompareTag ("Player"))
        {
            inArea = true;
        }
    }

    private void OnTriggerExit (Collider col)
    {
        if (col.CompareTag ("Player"))
        {
            inArea = false;
        }
    }
}
