/*
 * Fades the Image on this object. StartFade sets a color and a timer, which Update lowers each
 * frame and applies as alpha. Once the timer is spent, the image turns fully transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class SimpleFader : MonoBehaviour {
    public float timer;
    Image img;
    public Color color = new Color( 1, 1, 1, 1 );
    public float speed = 1f;

    void Awake() {
        img = GetComponent<Image>();
    }

    public void StartFade( Color c, float t = 1f, float sp = 2f) {
        color = c;
        timer = t;
        speed = sp;
    }
    void Update() {
        if ( timer > 0 ) {
            // With t = 1 and sp = 2, alpha falls from 1 to 0 in half a second.
            timer -= Time.deltaTime * speed;
            color.a = timer;
        } else {
            timer = 0;
            color = new Color( 0, 0, 0, 0 );
        }
        img.color = color;
    }
}
