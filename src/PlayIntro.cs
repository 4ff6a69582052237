/*
 * FinishCamera removes the blur effect and animator found at Start, then removes this component
 * itself.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class PlayIntro : MonoBehaviour {
    public BlurOptimized bo;
    public Animator animator;
    
    // Use this for initialization
    void Start () {
        // These lookups overwrite any references assigned in the inspector.
        bo = GetComponent<BlurOptimized>();
        animator = GetComponent<Animator>();
    }
    public void FinishCamera( ) {
        if ( bo != null )
            Destroy(bo);
        if ( animator != null )
            Destroy(animator);
        Destroy(this);
    }
}
