/*
 * Tracks worn clothing: Awake builds one Cloth per clothing type from ItemsSetup, and equipping
 * puts that same object into a per-slot map. Each equip or removal recomputes the clamped warm and
 * cold totals and redraws the armor percentage. Hit wears down a randomly chosen slot and unequips
 * a garment whose durability reaches zero.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ClothController : MonoBehaviour {
	public Dictionary<ItemType, Cloth> clothes;

	public Dictionary<Slot, Cloth> weared;
	public Text armorStats;

	public float warmResistance;
	public float coldResistance;

	/// <summary>
	/// Sums the worn items' resistances and clamps each total to 0..1, so 0.6 plus 0.7 gives 1.
	/// </summary>
	private void UpdateWarmResistance() {
		warmResistance = 0;
		coldResistance = 0;
		foreach (var item in weared.Values) {
			warmResistance += item.Stats.warmResistance;
			coldResistance += item.Stats.coldResistance;
		}
		warmResistance = Mathf.Clamp01(warmResistance);
		coldResistance = Mathf.Clamp01(coldResistance);
	}



	public void UpdateArmor() {
		// Damage resistance is not clamped; a total of 0.257 shows as 25%.
		armorStats.text = Mathf.FloorToInt(GetFullResistance() * 100).ToString() + "%";
	}

	void Awake() {
		clothes = new Dictionary<ItemType, Cloth>();
		weared = new Dictionary<Slot, Cloth>();
		for (int i = 0; i < ItemsSetup.Instance.clothes.Length; i++) {
			Cloth ct = new Cloth();
			ct.Durability = ItemsSetup.Instance.clothes[i].DurabilityMax;
			ct.Stats = ItemsSetup.Instance.clothes[i];
			// Add throws if two ItemsSetup entries share a type.
			clothes.Add(ItemsSetup.Instance.clothes[i].type, ct);
		}
	}


	public void Hit(){
		Slot slot;
		float rand = UnityEngine.Random.Range (0.0f, 1.0f);
		// Cumulative thresholds give head 10%, lags 20%, hand 25%, steps 15% and body the
		// remaining 30%.
		if (rand < 0.1f) {
			slot = Slot.head;
		} else if (rand < 0.3f) {
			slot = Slot.lags;
		} else if (rand < 0.55f) {
			slot = Slot.hand;
		} else if (rand < 0.7f) {
			slot = Slot.steps;
		} else {
			slot = Slot.body;
		}
		// A hit on an empty slot changes nothing but the armor text.
		if (weared.ContainsKey (slot)) {
			weared [slot].Durability -= 0.05f * SkillController.Instance.Get3xValue (Skills.Clothier);
			FloatedText.Instance.PrintText ("Hit: " + slot.ToString() + " - " + Mathf.RoundToInt(weared[slot].Durability * 100).ToString());
			if (weared [slot].Durability <= 0) {
				Cloth ct = weared [slot];
				GameController.Instance.playerData.ChangeMaxStats (
					-ct.Stats.AddHealth,
					-ct.Stats.AddEnergy,
					-ct.Stats.AddWarm,
					-ct.Stats.WarmCoaf,
					0f,
					-ct.Stats.BagSlotAdd
				);
				LootJournal.Instance.AddText ( ct.Stats.itemName + " is broken",ItemsSetup.Instance.GetItemSprite(ct.Stats.type));
				RemoveCloth(ct.Stats);
				// Reset after removal, so wearing this Cloth again starts at full durability.
				ct.Durability = ct.Stats.DurabilityMax;
			}
		}
		UpdateArmor ();
	
	}

	public float GetFullResistance(){
		float resist = 0f;
		foreach (var item in weared.Values) {
			resist += item.Stats.damageResistance;
		}
		return resist;
	}


	public void WearCloth(ClothesStats stats ){
		
		// An occupied slot keeps its current item, and the new one is ignored.
		if (!weared.ContainsKey (stats.slot)) {
			weared.Add (stats.slot, clothes[stats.type]);
		} 

			
		UpdateWarmResistance ();

		UpdateArmor ();
	}
	public void RemoveCloth(ClothesStats stats){
		weared.Remove (stats.slot);
		UpdateWarmResistance ();
		UpdateArmor ();
	}
}
