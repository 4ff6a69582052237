using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Kit;

/// <summary>
/// The item catalogue of ItemsSetup as the scene holds it: each entry with its class, use, stack
/// size, art and prefab, and the crafting recipes. Areas add their entries during the scene's
/// build; Fill hands the lists to ItemsSetup at its end.
/// </summary>
static class Items
{
	public static readonly List<ItemStats> Weapons = new List<ItemStats>(), Others = new List<ItemStats>();
	public static readonly List<FoodStats> Foods = new List<FoodStats>();
	public static readonly List<ClothesStats> Clothes = new List<ClothesStats>();
	public static readonly List<CraftingRecipe> Recipes = new List<CraftingRecipe>();
	public static GameObject Skin;

	public static void Reset()
	{
		Weapons.Clear();
		Others.Clear();
		Foods.Clear();
		Clothes.Clear();
		Recipes.Clear();
	}

	public static void Fill(ItemsSetup s)
	{
		s.weapons = Weapons.ToArray();
		s.foods = Foods.ToArray();
		s.clothes = Clothes.ToArray();
		s.others = Others.ToArray();
		s.recipes = Recipes.ToArray();
	}

	static T Item<T>(List<T> list, ItemType type, ItemClass cls, ItemUsingType use, int stack = 1000) where T : ItemStats, new()
	{
		T s = new T
		{
			itemName = type.ToString(), type = type, itemClass = cls, usingType = use, countInStack = stack,
			showCount = stack > 1, inventoryItemSprite = Art(type.ToString())
		};
		list.Add(s);
		return s;
	}

	public static ItemStats Weapon(ItemType type, float damage)
	{
		ItemStats s = Item(Weapons, type, ItemClass.Weapon, ItemUsingType.Equip, 1);
		s.damageWeapon = damage;
		return s;
	}

	public static ItemStats Other(ItemType type, ItemUsingType use = ItemUsingType.None, int stack = 1000)
	{
		return Item(Others, type, ItemClass.Others, use, stack);
	}

	/// Food: what eating it gives to health, energy, fulness, oxygen, water and warmth.
	public static FoodStats Food(ItemType type, params int[] gives)
	{
		FoodStats f = Item(Foods, type, ItemClass.Food, ItemUsingType.Eat, 100);
		f.healingAmount = gives[0];
		f.energyAmount = gives[1];
		f.fulnessAmount = gives[2];
		f.oxygenAmount = gives[3];
		f.waterAmount = gives[4];
		f.warmAmount = gives[5];
		return f;
	}

	public static ClothesStats Cloth(ItemType type, Slot slot, int health, int warm, int bagSlots, float warmResistance, float coldResistance, float damageResistance)
	{
		ClothesStats c = Item(Clothes, type, ItemClass.Clothes, ItemUsingType.Wear, 1);
		c.slot = slot;
		c.AddHealth = health;
		c.AddWarm = warm;
		c.BagSlotAdd = bagSlots;
		c.warmResistance = warmResistance;
		c.coldResistance = coldResistance;
		c.damageResistance = damageResistance;
		c.DurabilityMax = 1;
		return c;
	}

	/// A build: used from the backpack, it is made from its prefab and parked for the creator.
	public static ItemStats Building(ItemType type, buildMode mode = buildMode.Normal)
	{
		ItemStats s = Other(type, ItemUsingType.Use);
		s.buildMode = mode;
		s.prefab = Prefab(type.ToString());
		Add<MeshFilter>(s.prefab, m => m.sharedMesh = Asset<Mesh>(type.ToString()));
		Add<MeshRenderer>(s.prefab, r => r.sharedMaterial = Asset<Material>(type.ToString()));
		Add<BoxCollider>(s.prefab);
		Add<ReferenceOnMeshFilter>(s.prefab, r => r.Mesh = s.prefab.GetComponent<MeshFilter>());
		Add<PositiveCounter>(s.prefab);
		return s;
	}

	/// A recipe, its ingredients as "Wood 3, Stone 2" and the items it needs at hand.
	public static CraftingRecipe Recipe(ItemType result, RecipeList list, string ingredients, params ItemType[] needs)
	{
		CraftingRecipe r = new CraftingRecipe
		{
			name = result.ToString(), recList = list, result = result, LvlNeed = 1, needItems = needs,
			ingredients = Counts(ingredients).Select(i => new CraftingIngredient { type = i.type, count = i.count }).ToArray()
		};
		Recipes.Add(r);
		return r;
	}

	/// Loot of fixed counts, written as "Wood 5, Stone 2".
	public static List<Loot> Loots(string list)
	{
		return Counts(list).Select(i => new Loot { item = i.type, minCount = i.count, maxCount = i.count }).ToList();
	}

	/// Items and counts written as "Wood 3, Stone 2".
	static IEnumerable<(ItemType type, int count)> Counts(string list)
	{
		return list.Split(new[] { ", " }, StringSplitOptions.RemoveEmptyEntries).Select(e => e.Split(' '))
			.Select(e => ((ItemType)Enum.Parse(typeof(ItemType), e[0]), int.Parse(e[1])));
	}

	/// What the base scene holds: the tools, resources, food, clothes, the builds GameController
	/// grants at a new game, the skins and the recipes of them.
	public static void Base()
	{
		Other(ItemType.None);
		Weapon(ItemType.Fists, 1);
		Weapon(ItemType.Axe, 2);
		Weapon(ItemType.PickAxe, 2);
		Weapon(ItemType.Knife, 2);
		Weapon(ItemType.FishingPole, 1);
		foreach (ItemType t in new[] { ItemType.Wood, ItemType.Stone, ItemType.Iron, ItemType.Leaf, ItemType.Stick, ItemType.Rope, ItemType.Fiber, ItemType.Flint })
			Other(t);
		Other(ItemType.MagicCrystal, ItemUsingType.Enchant, 100);
		Food(ItemType.Coconut, 0, 5, 10, 0, 15, 0);
		Food(ItemType.Banana, 0, 5, 15, 0, 5, 0);
		Food(ItemType.Berries, 2, 0, 10, 0, 5, 0);
		Food(ItemType.Fish, 0, 0, 10, 0, 0, 0);
		Food(ItemType.Meat, -5, 0, 15, 0, 0, 0);
		Food(ItemType.FriedMeat, 10, 10, 35, 0, 0, 5);
		Food(ItemType.FriedFish, 10, 5, 30, 0, 0, 5);
		Food(ItemType.HealPotion, 50, 0, 0, 0, 0, 0);
		Cloth(ItemType.YHat, Slot.head, 5, 5, 0, 0, 0.1f, 0.05f);
		Cloth(ItemType.YBody, Slot.body, 10, 10, 0, 0, 0.2f, 0.1f);
		Cloth(ItemType.YHands, Slot.hand, 5, 5, 0, 0, 0.1f, 0.05f);
		Cloth(ItemType.YLags, Slot.lags, 5, 5, 0, 0, 0.1f, 0.05f);
		Cloth(ItemType.YSteps, Slot.steps, 5, 5, 0, 0, 0.1f, 0.05f);
		Cloth(ItemType.SmallBag, Slot.bag, 0, 0, 5, 0, 0, 0);
		Cloth(ItemType.Bag, Slot.bag, 0, 0, 10, 0, 0, 0);
		Building(ItemType.Campfire);
		foreach (ItemType t in new[] { ItemType.BFloor, ItemType.BWall, ItemType.BRoof, ItemType.BTorch })
			Building(t, t == ItemType.BFloor ? buildMode.Normal : buildMode.OnlyFloorCraft);
		for (int t = (int)ItemType.Bookcase1; t <= (int)ItemType.DoorFrame13; t++)
			Building((ItemType)t);
		Skins();

		Recipe(ItemType.Axe, RecipeList.Tools, "Wood 3, Stone 2");
		Recipe(ItemType.PickAxe, RecipeList.Tools, "Wood 3, Stone 3");
		Recipe(ItemType.Knife, RecipeList.Tools, "Wood 1, Stone 2");
		Recipe(ItemType.FishingPole, RecipeList.Tools, "Wood 2, Rope 1");
		Recipe(ItemType.Rope, RecipeList.Chemistry, "Leaf 4");
		Recipe(ItemType.Campfire, RecipeList.Buildings, "Wood 5, Stone 3");
		Recipe(ItemType.FriedMeat, RecipeList.Cook, "Meat 1", ItemType.Campfire);
		Recipe(ItemType.FriedFish, RecipeList.Cook, "Fish 1", ItemType.Campfire);
		Recipe(ItemType.YHat, RecipeList.Clothes, "Leaf 6, Rope 1");
		Recipe(ItemType.YBody, RecipeList.Clothes, "Leaf 10, Rope 2");
		Recipe(ItemType.SmallBag, RecipeList.Clothes, "Leaf 8, Rope 2");
		Recipe(ItemType.BFloor, RecipeList.Buildings, "Wood 8");
		Recipe(ItemType.BWall, RecipeList.Buildings, "Wood 6");
		Recipe(ItemType.BRoof, RecipeList.Buildings, "Wood 6, Leaf 6");
		Recipe(ItemType.BTorch, RecipeList.Buildings, "Wood 1, Leaf 1");
	}

	/// The 31 skins (Girl1 at 1500 to Runner1 at 1530) share one prefab whose RandomMaterial lists a
	/// material per skin in that order.
	static void Skins()
	{
		Skin = Prefab("Skin");
		GameObject body = Obj("Body", Skin);
		RandomMaterial rm = Add<RandomMaterial>(body, r => r.target = Add<SkinnedMeshRenderer>(body));
		rm.mats = new Material[31];
		for (int i = 0; i < 31; i++)
		{
			ItemType t = ItemType.Girl1 + i;
			rm.mats[i] = Asset<Material>(t.ToString());
			Other(t, ItemUsingType.None, 1).prefab = Skin;
		}
	}
}
