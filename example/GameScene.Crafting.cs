using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// Crafting: the workbench and the cooking fire (craft areas whose button shows in their zone; the
/// fire is also the station the cook recipes need), a pile of supplies by the workbench, the craft
/// window with its recipe grid, tabs and details panel, and the loader of the craft data file.
/// </summary>
static partial class GameScene
{
	static partial void Crafting()
	{
		CraftZone("Workbench", RecipeList.Tools, 20);
		Add<CraftingObject>(CraftZone("CookingFire", RecipeList.Cook, 30), o => o.currentType = ItemType.Campfire);
		Add<DataLoader>(Obj("DataLoader"));
		GameObject pile = Obj("Supplies", null, 20, 1, 6);
		Trigger(pile);
		Add<LootItem>(pile, l => l.loot = Items.Loots("Wood 10, Stone 10, Leaf 10, Meat 10"));

		GameObject window = Controller.craftwindow;
		GameObject item = Prefab("RecipeItem");
		Add<Image>(item);
		Wire(Add<Button>(item).onClick, Add<RecipeItem>(item), "ItemClick");
		Label(item, "Name");
		RecipeList[] lists = { RecipeList.Tools, RecipeList.Chemistry, RecipeList.Buildings, RecipeList.Cook, RecipeList.Clothes };
		GameObject list = Obj("Recipes", window);
		RecipesWindow recipes = Add<RecipesWindow>(list, r =>
		{
			r.recipeItemPrefab = item;
			r.recipesGridTrf = Obj("RecipeGrid", list).transform;
		});
		GameObject tabs = Obj("CraftTabs", window);
		CraftButtonSwicth swicth = Add<CraftButtonSwicth>(tabs, s =>
		{
			s.ActiveImage = Art("TabActive");
			s.InActiveImage = Art("TabInactive");
			s.buttons_Image = new Image[lists.Length];
		});
		for (int i = 0; i < lists.Length; i++)
		{
			Button tab = Button(tabs, "Tab" + lists[i], recipes, "changeReclist", lists[i].ToString());
			Wire(tab.onClick, swicth, "OnClick", i);
			(swicth.buttons_Image[i] = tab.GetComponent<Image>()).sprite = i == 0 ? swicth.ActiveImage : swicth.InActiveImage;
		}

		GameObject row = Prefab("IngredientRow");
		Add<Image>(row);
		Picture(row, "Image");
		Label(row, "Text");
		Add<IngredientItem>(row, r => r.lineImage = Picture(row, "Line", "Line"));
		GameObject details = Obj("RecipeDetails", window);
		Add<RecipeDetails>(details, d =>
		{
			d.ingredientItemPrefab = row;
			d.ingredientsTrf = Obj("Ingredients", details).transform;
			d.resultText = Label(details, "Result");
			d.resultIcon = Picture(details, "ResultIcon");
			d.craftButton = Button(details, "Craft", d, "Craft");
		});

		Items.Recipe(ItemType.HealPotion, RecipeList.Chemistry, "Berries 5, MagicCrystal 1").LvlNeed = 3;
	}

	/// A craft area: its trigger zone, and its button on the playing panel, shown while the player is
	/// in the zone; a tap opens the area's recipe list.
	static GameObject CraftZone(string name, RecipeList list, float x)
	{
		GameObject zone = Obj(name, null, x, 1, 0);
		CraftArea area = Add<CraftArea>(zone, a => a.recList = list);
		Wire(TapZone(zone, Tap("Open" + name), 4).tapEvent, area, "Activate");
		return zone;
	}
}
