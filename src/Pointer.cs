/*
 * Turns this object every frame to face a target set through SetTarget, then forces local x
 * rotation to 90 degrees. A null target stops turning and hides camPointer.
 */
using UnityEngine;

public class Pointer : MonoBehaviour {
    public GameObject camPointer;

    Transform target;

    bool isActive;

    public void SetTarget(Transform tr) {
        target = tr;
        isActive = target != null;
        camPointer.SetActive( isActive );
    }
    // Update is called once per frame
    void Update() {
        if ( isActive ) {
            transform.LookAt( target.transform );
            Vector3 v = transform.localRotation.eulerAngles;
            v.x = 90;
            transform.localRotation = Quaternion.Euler( v );
        }
    }

}
