/*
 * Deactivates its GameObject the first frame it becomes active.
 */
using UnityEngine;

public class SetOffOnFinal : MonoBehaviour
{

    void Start()
    {
        // Start runs once per component, so a later reactivation stays active.
        gameObject.SetActive(false);
    }

}
