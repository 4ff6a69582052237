/*
 * Serializable record pairing a name and an ItemType with a GameObject.
 */
using UnityEngine;

[System.Serializable]
public class Build {

	public string name;
	public ItemType it;
	public GameObject G_O;
}
