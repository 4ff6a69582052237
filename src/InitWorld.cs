using UnityEngine;

public class InitWorld : MonoBehaviour
{
	public Object[] prefabs;

	// Use this for initialization
	void Awake ()
	{
		// Spawns each listed prefab in Awake, before any Start method runs.
		foreach (var item in prefabs) {
			Instantiate(item);
		}
	}
}
