using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// The inventory: the hot panel on the HUD, the inventory panel (backpack, equipped, worn clothes,
/// stats, craft window) and the box panel, with the item, part and empty-cell prefabs. Both panels
/// are open when the scene loads, as GameController finds the backpack in Awake and closes them
/// when it equips the axe.
/// </summary>
static partial class GameScene
{
	public static GameObject ItemPrefab, PartPrefab, EmptyPrefab;

	static void Inventory()
	{
		GameController c = Controller;
		ItemPrefab = Prefab("Item");
		Add<InventoryItemParent>(ItemPrefab);
		Add<RectTransform>(ItemPrefab);
		PartPrefab = Prefab("ItemPart");
		InventoryItemPart part = Add<InventoryItemPart>(PartPrefab, p => p.itemImage = Add<Image>(PartPrefab));
		Wire(Add<Button>(PartPrefab).onClick, part, "ItemClick");
		Add<CanvasGroup>(PartPrefab);
		Label(PartPrefab, "Count");
		Picture(PartPrefab, "Bar");
		Wire(Button(PartPrefab, "Use").onClick, part, "UseItem");
		EmptyPrefab = Prefab("Empty");
		Add<Image>(EmptyPrefab);

		Panel<InventoryHotPanel>(Gui, "InventoryHotPanel", false).maxHotItemsCount = 6;
		c.inventoryPanel = Obj("InventoryPanel", Gui);
		GameObject window = c.inventorywindow = Obj("InventoryWindow", c.inventoryPanel);
		Panel<InventoryBackpack>(window, "InventoryBackpack");
		Panel<InventoryEquipped>(window, "InventoryEquipped", false);
		c.Head = Worn(window, "Head", Slot.head);
		c.Body = Worn(window, "Body", Slot.body);
		c.Lags = Worn(window, "Lags", Slot.lags);
		c.Hands = Worn(window, "Hands", Slot.hand);
		c.Steps = Worn(window, "Steps", Slot.steps);
		c.Bag = Worn(window, "Bag", Slot.bag);
		c.clothController.armorStats = Label(window, "Armor");
		GameObject stats = Obj("InventoryStats", window);
		Data.inventoryStats = Add<InventoryStats>(stats, s =>
		{
			s.Health = Label(stats, "HealthStat");
			s.Energy = Label(stats, "EnergyStat");
			s.Food = Label(stats, "FoodStat");
			s.Oxygen = Label(stats, "OxygenStat");
			s.Gold = Label(stats, "GoldStat");
		});
		c.craftwindow = Hidden("CraftWindow", c.inventoryPanel);
		Button(c.inventoryPanel, "CloseInventory", c, "CloseInventory");
		Button open = Switch(Button(Playing, "Inventory"), c.inventoryPanel, true);
		Wire(open.onClick, window, "SetActive", true);
		Wire(open.onClick, c.craftwindow, "SetActive", false);

		c.boxPanel = Obj("BoxPanel", Gui);
		Panel<BoxPack>(c.boxPanel, "BoxPack", false);
		GameObject mirror = Obj("BackpackItems", c.boxPanel);
		Panel<InventoryBackpackBox>(Canvas, "InventoryBackpackBox", false, mirror);
		Wire(Button(c.boxPanel, "CloseBox", c, "poot2backpack").onClick, c, "CloseInventory");
	}

	/// An inventory panel with its grid of items: below it, or in the given container when the panel
	/// must stay findable while its window is closed (PlayerData refreshes the backpack's copy in the
	/// box panel whenever clothes change).
	static T Panel<T>(GameObject parent, string name, bool capacity = true, GameObject items = null) where T : InventoryPanel
	{
		GameObject go = Obj(name, parent);
		items = items ?? Obj("Items", go);
		Add<GridLayoutGroup>(items);
		return Add<T>(go, p =>
		{
			p.itemContainer = items.transform;
			p.itemPrefab = ItemPrefab;
			p.itemPrefabPart = PartPrefab;
			p.emptyItemPrefab = EmptyPrefab;
			p.countText = capacity ? Label(go, "Capacity") : null;
		});
	}

	/// A worn-clothes slot: empty until something is worn; a tap takes it off.
	static ArmoryItemSprite Worn(GameObject parent, string name, Slot slot)
	{
		GameObject go = Obj(name, parent);
		ArmoryItemSprite a = Add<ArmoryItemSprite>(go, s =>
		{
			s.slot = slot;
			s.emptySprite = Art("Empty" + name);
			s.DurabilityBar = Picture(go, "Durability");
		});
		a.sprite = a.emptySprite;
		Wire(Add<Button>(go).onClick, a, "Onclick");
		return a;
	}
}
