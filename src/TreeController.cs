/*
 * Models a harvestable object whose maximum health comes from PlayerPrefs under a key chosen by
 * its skill. ChangeHealth applies hits, updates the shared resource health bar and plays a cut
 * sound. At zero health it grants a skill step, loot, money and experience, and resets the parent
 * ResourceObject. It then either refills its health or clears its build record and is destroyed
 * shortly after. Loot counts are rolled once in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TreeController : MonoBehaviour {

	[Header("Loot")]
	public List<Loot> loot;

	[Header("Stats")]
	public float treeHealth = 0f;
	public float treeHealthMax = 5f;
	public float ArmorClassW = 1f;
	public float ArmorClassS = 1f;
	public float ArmorClassB = 1f;
	public float ArmorClassF = 1f;
	public int money = 1;
	public int experience = 0;
	public bool isNonDestroyed = false;
	public AudioSource chopSound = null;
	public bool skillModified = false;

	[Header("Skills")]
	public Skills skill = Skills.Lumbering;
	public bool addSkill = true;

	void Start () {
		string healthKey = string.Empty;
		switch (skill) {
		case Skills.Lumbering:
			healthKey = "treeH";
			break;
		case Skills.Mining:
			healthKey = "rockH";
			break;
		case Skills.Squirrel:
			healthKey = "leafH";
			break;
		}
		// A missing key gives 2; the stored integer becomes the float maximum and starting health.
		treeHealthMax = PlayerPrefs.GetInt (healthKey, 2);
		treeHealth = treeHealthMax;

		tag = "Tree";
		RandomizeAll ();
	}

	/// <summary>
	/// Удар 
	/// </summary>
	/// <param name="amount">Размер удара</param>
	/// <returns>Сломан ли объект</returns>
	public bool ChangeHealth(float amount){
		// amount is added, so hits pass negative values. For example, health 2 and amount -1
		// leaves 1 and the bar shows 0.5.
		bool isDestroyed = false;
		treeHealth += amount;

		if (treeHealth <= 0f) {
			DestroyTree ();
			isDestroyed = true;
		}
		// The bar is updated even after destruction, so it can show zero or a negative fraction.
		GameController.Instance.healthBarForResources.SetValue (treeHealth / treeHealthMax, Color.red, false);

		if (chopSound != null) {
			chopSound.Play ();
		} else if (skill == Skills.Lumbering) {
			GameController.Instance.soundWoodCut.Play ();
		} else {
			GameController.Instance.soundStoneCut.Play ();
		}
		return isDestroyed;
	}

	private void DestroyTree(){
		if (addSkill) {
			SkillController.Instance.AddStep (skill, 1);
		}
		// The object is moved away from its place at once, before loot is granted and before any
		// delayed destroy.
		transform.position = new Vector3 (-100f, 0f, 0f);
		TakeLoot ();

		GameController.Instance.playerData.scores += money;
		GameController.Instance.playerData.PlayerXPAdd (experience);

		ResourceObject ro = GetComponentInParent<ResourceObject> ();
		if (ro != null) {
			ro.Set (0);
		}

		// A non-destroyed object refills to full health and is kept; any other object is cleared
		// from BuildSaver and destroyed after 0.05 seconds.
		if (isNonDestroyed) {
			treeHealth = treeHealthMax;
		} else {
			BuildSaver.Instance.ClearBuild (gameObject);
			StartCoroutine (DelayedDestroy ());
		}
	}

	IEnumerator DelayedDestroy(){
		yield return new WaitForSeconds (0.05f);
		Destroy (gameObject);
	}

	/// <summary>
	/// The skill's loot modification is applied only once per object, guarded by skillModified.
	/// Because rolling left minCount equal to maxCount, minCount is the full amount granted.
	/// </summary>
	private void TakeLoot(){
		if (!skillModified) {
			SkillController.Instance.ModifyLoot (loot, skill, true);
			skillModified = true;
		}
		for (int i = 0; i < loot.Count; i++) {
			GameController.Instance.LootTheItem (loot [i].item, loot [i].minCount, false);
		}
	}

	/// <summary>
	/// Рандомизация лута объекта
	/// </summary>
	public void RandomizeAll(){
		foreach (Loot lt in loot) {
			RandomizeLoot (lt);
		}
	}

	// Рандомизатор лута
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
}
