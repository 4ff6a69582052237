/*
 * Caches its Text and the BoxPack instance on start, then calls UpdateCount every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class BoxCounter : MonoBehaviour {

	BoxPack bp;
	Text text;
	public float CoafSize = 1.000005f;

	void Start () {

		text = GetComponent<Text>();
		bp = BoxPack.Instance;

	}
	
	void Update () {
		UpdateCount();
	}

	public void UpdateCount () {
	}
}
