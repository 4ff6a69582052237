/*
 * Shows one shared confirmation window with a message and stores accept and denial callbacks.
 * TakeResult runs the callback matching the user's choice, if one was supplied, then hides the
 * window. Instance finds the scene's component lazily.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ModalWindow : MonoBehaviour {
    private static ModalWindow _instance;

    [HeaderAttribute("References")] public GameObject window;
    public Text warningText;

    private float timescale;

    private UnityAction onAccept, onDenial;

    public static ModalWindow Instance {
        get {
            if ( _instance == null ) {
                _instance = FindObjectOfType<ModalWindow>();
            }
            return _instance;
        }
    }
    public void ShowWindow(string warning, UnityAction accept, UnityAction denial = null) {
        window.SetActive( true );
        warningText.text = warning;
        // Each call replaces the callbacks from any earlier prompt, so only the latest prompt's
        // actions can run.
        onAccept = accept;
        onDenial = denial;
    }
    public void TakeResult(bool value) {
        if ( value ) {
            if ( onAccept != null )
                onAccept();
        } else {
            if ( onDenial != null )
                onDenial();
        }
        window.SetActive(false);
    }
}
