using UnityEngine;
using UnityEngine.UI;

public class ScrollSizeChange : MonoBehaviour {
    Scrollbar scroll;
    // Use this for initialization
	void Start () {
        scroll = GetComponent<Scrollbar>();
	}
	
	// Update is called once per frame
	void LateUpdate () {
        // Reset every frame after layout, so the handle never keeps the size the ScrollRect sets.
        scroll.size = 0;
	}
}
