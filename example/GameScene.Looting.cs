using System;
using System.Linq;
using UnityEngine;
using static Kit;

/// <summary>
/// Looting: a loot bag and a bush to pick from, a chest and a generated chest for the box panel,
/// the grade generator with the grades of the catalogue and the resource counters of the HUD.
/// </summary>
static partial class GameScene
{
	static partial void Looting()
	{
		Lootable<LootItem>("LootBag", 40, "Coconut 3, Wood 5, Leaf 4, Stone 2", l => { l.money = 10; l.xp = 5; l.destroyOnEmpty = true; });
		Lootable<LootItem>("BerryBush", 44, "Berries 4, Coconut 2");
		Lootable<Chest>("Chest", 48, "Stone 7, Rope 2, MagicCrystal 1", c => c.maxCapacitySize = 3);
		Lootable<Chest>("RareChest", 52, "", c => { c.generate = true; c.grade = itemsGrade.Rare; c.maxCapacitySize = 8; });
		Add<GradeGenerator>(Obj("GradeGenerator"));
		string[] grades = { "Wood Stone Leaf Stick Fiber Coconut", "Iron Rope Flint Berries", "MagicCrystal HealPotion" };
		for (int g = 0; g < grades.Length; g++)
			foreach (string t in grades[g].Split(' '))
				Items.Others.Concat(Items.Foods).First(s => s.type.ToString() == t).Grade = itemsGrade.Low + g;


		GameObject counters = Obj("Resources", Playing);
		Add<ResoursesController>(counters, r =>
		{
			r.countTree = Label(counters, "WoodCount");
			r.countStone = Label(counters, "StoneCount");
			r.countLeafs = Label(counters, "LeafCount");
			r.countFish = Label(counters, "FishCount");
			r.countCount = Label(counters, "PositiveCount");
		});
	}

	/// A lootable thing at x on the line z 40 with its trigger and its loot as "Wood 5, Stone 2".
	static T Lootable<T>(string name, float x, string loot, Action<T> init = null) where T : LootItem
	{
		GameObject go = Obj(name, null, x, 1, 40);
		Trigger(go);
		return Add<T>(go, l =>
		{
			l.loot = Items.Loots(loot);
			init?.Invoke(l);
		});
	}
}
