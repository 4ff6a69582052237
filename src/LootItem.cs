/*
 * Holds the loot entries on an object, rolls each entry's count once, and lets entries be taken
 * out or merged in. When the last entry is taken, the object is untagged, removed from the
 * controller's in-range list and its parent ResourceObject is reset. It is optionally removed as
 * well.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LootItem : MonoBehaviour {

	[Header("Loots")]
	public int money = 0;
	public int xp = 0;
	public List<Loot> loot = new List<Loot> ();

	[Header("Stats")]
	public bool destroyOnEmpty = false;
	public bool isRandomized = false;
	public bool skillModified = false;
	public int lootCountLimiter = 1000;

	[Header("Skills")]
	public Skills skill = Skills.Squirrel;
	public bool addSkill = true;

	protected virtual void Start () {
		tag = "Loot";
		// Loot that is already rolled is not rolled again; entries AddLoot rolled keep their count
		// when the rest are rolled.
		if (!isRandomized) {
			RandomizeAll ();
		}
	}

	public void RandomizeAll(){
		isRandomized = true;
		foreach (Loot lt in loot) {
			RandomizeLoot (lt);
		}
	}

	/// <summary>
	/// Rolls one extra unit per step from minCount to maxCount, each with a chance-percent
	/// probability. For example, min 1, max 4 and chance 50 gives three rolls and a result from 1
	/// to 4. Setting min and max equal and chance to 0 makes any later roll return the same count.
	/// </summary>
	void RandomizeLoot(Loot ci){
		int res = ci.minCount;
		for (int i = ci.minCount + 1; i <= ci.maxCount; i++) {
			if (Random.Range (0, 100) < ci.chance) {
				res += 1;
			} 
		}
		ci.minCount = res;
		ci.maxCount = res;
		ci.chance = 0;
	}

	/// <summary>
	/// i must be a valid index into loot.
	/// </summary>
	public void TakeItem(int i){
		loot.RemoveAt (i);
		if (loot.Count == 0) {
			tag = "Untagged";
			GameController.Instance.lootsInRange.Remove (GetComponent<Collider> ());
			ResourceObject ro = GetComponentInParent<ResourceObject> ();
			if (ro != null) {
				ro.Set (0);
			}
			if (destroyOnEmpty) {
				// An object with a BotController is handed to its Disappear method instead of
				// being destroyed at once.
				if (GetComponent<BotController> ()) {
					GetComponent<BotController> ().Disappear ();
				} else {
					Destroy (gameObject);
				}
			}
		}
	}

	/// <summary>
	/// The added entry is rolled first, then merged into an entry for the same item with both
	/// counts capped at lootCountLimiter (995 + 10 gives 1000). A new item is appended and the
	/// object is re-tagged, since emptying it removed the tag.
	/// </summary>
	public void AddLoot(Loot lt){
		RandomizeLoot (lt);
		foreach (Loot l in loot) {
			if (l.item == lt.item) {
				l.maxCount = Mathf.Min (l.maxCount + lt.maxCount, lootCountLimiter);
				l.minCount = Mathf.Min (l.minCount + lt.minCount, lootCountLimiter);
				return;
			}
		}
		loot.Add (lt);
		tag = "Loot";
	}
		
	public void SelfDistruction(){
		StartCoroutine (LateDisappear ());
	}

	/// <summary>
	/// Spawns the death particle if one is set, then destroys the object 1.5 seconds later.
	/// </summary>
	IEnumerator LateDisappear(){
		if (GameController.Instance.deathParticlePrefab) {
			Instantiate (GameController.Instance.deathParticlePrefab, transform.position, Quaternion.identity);
		}
		yield return new WaitForSeconds (1.5f);
		Destroy (gameObject);
	}
}
