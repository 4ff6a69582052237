/*
 * Holds a button object reference for assignment in the inspector; enabling runs nothing.
 */
using UnityEngine;

public class CanvasUrl: MonoBehaviour{
    public GameObject btnRateUs;
    
    void OnEnable () {
    }

   }
