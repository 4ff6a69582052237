/*
 * Exercises crafting through the UI. Walking into a station's zone shows its open button, and
 * opening it pauses the game and fills RecipesWindow with that station's list. Picking a recipe
 * fills RecipeDetails, and Craft starts a cooldown, after which the result is added. Give lets a
 * test state its stock as text. The last test reads the craft data file from Resources and
 * compares it with what DataLoader parsed.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// Crafting: the craft areas, the recipe list and its tabs, the recipe details, crafting through
/// the craft button, and the craft data file.
/// </summary>
public class CraftingTests
{
	/// <summary>
	/// The exact text that show writes for a greyed recipe and for red or green ingredient rows,
	/// matched as substrings.
	/// </summary>
	const string Grey = "tint RGBA(0.500, 0.500, 0.500, 1.000)", Red = "color RGBA(1.000, 0.000, 0.000, 1.000)", Green = "color RGBA(0.000, 1.000, 0.000, 1.000)";

	/// A new game at the workbench with its craft window open.
	static GameController AtWorkbench(Play play)
	{
		return play.Begin("goto 20 1 0", "click OpenWorkbench");
	}

	static void Give(GameController gc, string items)
	{
		// Splits "Wood 3, Stone 2" on commas, trims each part and splits it on the space, so "Wood
		// 3" gives Wood and 3. An unknown name makes Enum.Parse throw.
		foreach (string[] i in items.Split(',').Select(s => s.Trim().Split(' ')))
			gc.LootTheItem((ItemType)System.Enum.Parse(typeof(ItemType), i[0]), int.Parse(i[1]), true);
	}

	[Fact]
	public void TheWorkbenchButtonShowsInItsZoneAndOpensItsRecipeList()
	{
		using (Play play = new Play())
		{
			Assert.Contains("OpenWorkbench is hidden", play.Run("click Start", "wait 1", "show OpenWorkbench"));
			Assert.Contains("OpenWorkbench: nothing shown", play.Run("goto 20 1 0", "show OpenWorkbench"));
			string shown = play.Run("click OpenWorkbench", "show InventoryWindow");
			GameController gc = play.Find<GameController>();
			Assert.Equal(RecipeList.Tools, gc.playerData.recList);
			Assert.Equal(GameState.Pause, gc.playerData.gameState);
			Assert.Equal(0, Time.timeScale);
			// Opening the workbench pauses the game with timeScale 0, shows the inventory and
			// craft windows and hides the playing panel.
			Assert.True(gc.inventoryPanel.activeSelf && gc.craftwindow.activeSelf && !gc.playingPanel.activeSelf);
			Assert.Contains("InventoryWindow is hidden", shown);
			shown = play.Run("click CloseInventory", "goto 0 1 0", "wait 0.1", "show OpenWorkbench");
			// Closing sets recList back to None, and walking to x 0 hides the button again.
			Assert.Equal(RecipeList.None, gc.playerData.recList);
			Assert.Contains("OpenWorkbench is hidden", shown);
		}
	}

	[Fact]
	public void TheRecipeListGreysOutWhatCannotBeMadeAndTheTabsSwitchIt()
	{
		using (Play play = new Play())
		{
			GameController gc = AtWorkbench(play);
			Give(gc, "Wood 3, Stone 2, Meat 1");
			string shown = play.Run("show Recipes");
			// Wood 3 and Stone 2 match the Axe recipe (3 and 2), so it has no tint, while the
			// PickAxe row next to it, which needs 3 stone, is grey.
			Assert.Contains("RecipeGrid/Axe LVL 1RecipeItem(Clone)/Name: \"Axe LVL 1\"\n  RecipeGrid/PickAxe LVL 1RecipeItem(Clone): " + Grey, shown);
			Assert.Contains("RecipeGrid/Knife LVL 1RecipeItem(Clone)/Name: \"Knife LVL 1\"\n  RecipeGrid/FishingPole LVL 1RecipeItem(Clone): " + Grey, shown);
			shown = play.Run("click TabCook", "show CraftWindow");
			Assert.Contains("CraftTabs/TabTools: image TabInactive", shown);
			Assert.Contains("CraftTabs/TabCook: image TabActive", shown);
			Assert.Contains("Recipes/RecipeGrid/FriedMeat LVL 1RecipeItem(Clone): " + Grey, shown);
			Assert.DoesNotContain("Axe LVL 1", shown);
			// The cook tab swaps the tab images and lists only its two recipes.
			Assert.Equal(2, play.Find<RecipesWindow>().recipeItems.Count);
		}
	}

	/// Needed items count when the player stands by a station of that type; the level gates too.
	[Fact]
	public void StationsAndLevelDecideWhatCanBeMade()
	{
		using (Play play = new Play())
		{
			GameController gc = AtWorkbench(play);
			Give(gc, "Meat 1, Berries 5, MagicCrystal 1");
			RecipesWindow w = play.Find<RecipesWindow>();
			play.Run("click CloseInventory", "goto 30 1 0", "click OpenCookingFire");
			Assert.Equal(RecipeList.Cook, gc.playerData.recList);
			// Standing at the cooking fire counts as the Campfire ingredient, so FriedMeat is not
			// grey and no row is red.
			Assert.DoesNotContain("FriedMeat LVL 1RecipeItem(Clone): " + Grey, play.Run("show Recipes"));
			string shown = play.Run("click CraftWindow/FriedMeat LVL 1", "show RecipeDetails");
			Assert.Contains("Ingredients/IngredientRow(Clone)/Text: \"Campfire\"\n  Ingredients/IngredientRow(Clone)/Line: image Line", shown);
			Assert.DoesNotContain(Red, shown);
			shown = play.Run("click TabChemistry", "show Recipes");
			Assert.Contains("HealPotion LVL 3RecipeItem(Clone): " + Grey, shown);
			gc.playerData.playerLVL = 3;
			// After the level change, UpdateAvailability refreshes the list and clears
			// HealPotion's grey.
			w.UpdateAvailability();
			Assert.DoesNotContain("HealPotion LVL 3RecipeItem(Clone): " + Grey, play.Run("show Recipes"));
		}
	}

	[Fact]
	public void TheDetailsShowOneRowPerIngredientAndFollowTheCounts()
	{
		using (Play play = new Play())
		{
			GameController gc = AtWorkbench(play);
			string shown = play.Run("click CraftWindow/PickAxe LVL 1", "show RecipeDetails");
			Assert.Contains("Ingredients/IngredientRow(Clone): " + Red + "\n  Ingredients/IngredientRow(Clone)/Image: image Wood\n  Ingredients/IngredientRow(Clone)/Text: \"Wood 0/3\"", shown);
			Assert.Contains("Ingredients/IngredientRow(Clone)/Text: \"Stone 0/3\"\n  Result: \"PickAxe x1\"\n  ResultIcon: image PickAxe\n  Craft: (not interactable)", shown);
			Give(gc, "Wood 5");
			shown = play.Run("show RecipeDetails");
			// Five wood turn the wood row green (5/3), but Craft stays off until the stone is
			// enough too.
			Assert.Contains("Ingredients/IngredientRow(Clone): " + Green + "\n  Ingredients/IngredientRow(Clone)/Image: image Wood\n  Ingredients/IngredientRow(Clone)/Text: \"Wood 5/3\"", shown);
			Assert.Contains("Craft: (not interactable)", shown);
			Give(gc, "Stone 3");
			Assert.DoesNotContain("not interactable", play.Run("show RecipeDetails"));
			// Still two rows: refreshing replaces the rows rather than adding to them.
			Assert.Equal(2, play.Find<RecipeDetails>().ingredientsTrf.childCount);
		}
	}

	[Fact]
	public void TheCraftButtonCraftsAfterTheCooldownOnce()
	{
		using (Play play = new Play())
		{
			GameController gc = AtWorkbench(play);
			Give(gc, "Wood 4, Stone 3");
			play.Run("click CraftWindow/Axe LVL 1", "click Craft", "click Craft", "wait 1");
			// After one second only the starting axe is counted and the cooldown is running, so
			// the second click crafted nothing.
			Assert.Equal(1, Count(ItemType.Axe));
			Assert.True(gc.cooldown.isCooldown);
			string shown = play.Run("wait 3", "show RecipeDetails");
			// By four seconds one craft is done: 2 axes, 4 - 3 = 1 wood and 3 - 2 = 1 stone.
			Assert.Equal(2, Count(ItemType.Axe));
			Assert.Equal(1, Count(ItemType.Wood));
			Assert.Equal(1, Count(ItemType.Stone));
			Assert.Contains("Text: \"Wood 1/3\"", shown);
			Assert.Contains("Craft: (not interactable)", shown);
			Assert.Equal(0, Time.timeScale);
			// Calling Craft directly with 1/3 wood crafts nothing.
			play.Find<RecipeDetails>().Craft();
			play.Run("wait 4");
			Assert.Equal(2, Count(ItemType.Axe));
			Assert.Equal(1, Count(ItemType.Wood));
		}
	}

	/// A result that does not fit leaves the ingredients; building recipes cost less with the skill.
	[Fact]
	public void CraftingKeepsTheIngredientsWhenTheBackpackIsFullAndBuildingSkillSaves()
	{
		using (Play play = new Play())
		{
			GameController gc = AtWorkbench(play);
			Give(gc, "Wood 50, Leaf 4");
			// Capping maxSize at the current size fills the backpack, so the Rope result cannot be
			// added and the 4 leaves stay.
			InventoryBackpack.Instance.maxSize = InventoryBackpack.Instance.currentSize;
			play.Run("click TabChemistry", "click CraftWindow/Rope LVL 1", "click Craft", "wait 4");
			Assert.Equal(0, Count(ItemType.Rope));
			Assert.Equal(4, Count(ItemType.Leaf));
			Assert.Contains("My inventory is full", play.Run("show LootJournal"));
			InventoryBackpack.Instance.maxSize += 10;
			// Building level 7 makes each BFloor cost less, so five floors leave 11 to 49 of the
			// 50 wood.
			SkillController.Instance.GetSkill(Skills.Building).level = 7;
			play.Run("click TabBuildings", "click CraftWindow/BFloor LVL 1");
			for (int i = 0; i < 5; i++) play.Run("click Craft", "wait 4");
			Assert.Equal(5, Count(ItemType.BFloor));
			Assert.InRange(Count(ItemType.Wood), 11, 49);
		}
	}

	[Fact]
	public void TheDataLoaderReadsTheCraftDataFile()
	{
		using (Play play = new Play())
		{
			// The file ends in a newline, yet exactly 16 recipes are read, so the empty last line
			// yields no recipe.
			Assert.EndsWith("\n", ((TextAsset)Resources.Load("Data/CraftData")).text);
			play.Run("click Start", "wait 5");
			CraftingRecipe[] read = play.Find<DataLoader>().recipes;
			Assert.Equal(16, read.Length);
			Assert.Equal(ItemType.Axe, read[0].result);
			Assert.Equal(new[] { ItemType.Wood, ItemType.Stone }, read[0].ingredients.Select(i => i.type));
			Assert.Equal(new[] { 3, 2 }, read[0].ingredients.Select(i => i.count));
			// Recipe 4 needs only 4 leaves, and the last one, recipe 15, makes HealPotion from
			// counts 5 and 1.
			Assert.Equal(ItemType.Leaf, read[4].ingredients.Single().type);
			Assert.Equal(4, read[4].ingredients.Single().count);
			Assert.Equal(ItemType.HealPotion, read[15].result);
			Assert.Equal(new[] { 5, 1 }, read[15].ingredients.Select(i => i.count));
		}
	}
}
