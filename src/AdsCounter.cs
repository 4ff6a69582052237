/*
 * Counts calls to ADSCounter by type, logs each count, and stores in lastHurt the game time of the
 * latest "hurt" call. Instance finds the scene's component on first access and caches it. Update
 * advances lastHurtTimer by frame time.
 */
using FyberPlugin;
using UnityEngine;
using UnityEngine.UI;

public class AdsCounter : MonoBehaviour
{
    public float lastHurtTimer;
    private static AdsCounter _instance;
    public float lastHurt;
    private int adsCounter;

    public static AdsCounter Instance {
        get {
            if ( _instance == null ) {
                _instance = FindObjectOfType<AdsCounter>();
            }
            return _instance;
        }
    }

    public void Update( ) {
        lastHurtTimer += Time.deltaTime;
        if ( lastHurtTimer > 360 ) {
            if ( Time.time - lastHurt > 10 ) {
            }
            // Subtracting instead of zeroing keeps the overshoot, so a timer at 361.5 carries on
            // from 1.5 seconds.
            lastHurtTimer -= 360;
        }
    }

    public void ADSCounter( string type ) {
        adsCounter++;
        if ( type == "hurt" && adsCounter != 0 && (adsCounter % 1) == 0 ) {
            lastHurt = Time.time;
        }
        print( "adsCounter: " + type + " " + adsCounter );
    }
}
