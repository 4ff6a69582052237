/*
 * Checks the inventory flows in a fresh game each time. The game is started through Play, with
 * items put in by GameController.LootTheItem or by "click Loot" at fixed world positions. Counts
 * are read back with Play's Count and with the panels' singletons. Loot bags, bushes and chests
 * are reached with goto before clicking Loot, and a three-second wait covers the looting delay.
 * Chests are refilled by leaving for the origin and returning.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// The inventory: looting world objects and chests, the hot panel, using stacks, drag and drop and
/// the inventory's HUD, each from a new game.
/// </summary>
public class LootingTests
{
	/// <summary>
	/// The caller owns the returned Play and must dispose of it, which every test does with using.
	/// </summary>
	static Play NewGame(params string[] commands)
	{
		Play play = new Play();
		play.Begin(commands);
		return play;
	}

	/// <summary>
	/// Splitting on the journal line path gives one more part than there are lines, so three lines
	/// yield four parts.
	/// </summary>
	static int Lines(string shown) { return shown.Split("JournalLine(Clone)/Text").Length - 1; }

	[Fact]
	public void LootingABagAfterTheCooldownGivesMoneyXpAndItemsAndDestroysIt()
	{
		using (Play play = NewGame("goto 40 1 40"))
		{
			// One second in, nothing has been granted yet, and time runs at 0.01 during the
			// looting delay.
			Assert.Contains("Loot: nothing shown", play.Run("show Loot", "click Loot", "wait 1"));
			Assert.Equal(0, Count(ItemType.Wood));
			Assert.Equal(0.01f, Time.timeScale);
			string shown = play.Run("wait 2", "show Loot", "show LootJournal");
			// The bag gives 3 coconuts, 5 wood, 4 leaves and 2 stone, which the journal reports as
			// "Coconut +3" and so on.
			Assert.Equal(new[] { 3, 5, 4, 2 }, new[] { ItemType.Coconut, ItemType.Wood, ItemType.Leaf, ItemType.Stone }.Select(Count));
			Assert.Contains("\"Coconut +3\"", shown);
			Assert.Contains("Loot is hidden", shown);
			PlayerData pd = play.Find<PlayerData>();
			Assert.Equal((10, 5), (pd.scores, pd.playerXP));
			Assert.Equal(1, SkillController.Instance.GetSkill(Skills.Squirrel).steps);
			Assert.Null(play.Named("LootBag"));
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void FullBackpackLeavesTheRestAndAnEmptiedBushStaysUntagged()
	{
		using (Play play = NewGame("goto 40 1 40"))
		{
			// A cap of 113 leaves room for the coconuts but not the rest, so the bag keeps Wood,
			// Leaf and Stone and stays tagged Loot.
			InventoryBackpack.Instance.maxSize = 113;
			string shown = play.Run("click Loot", "wait 3", "show LootJournal", "show Loot");
			Assert.Contains("\"Inventory is full\"", shown);
			Assert.Contains("Loot: nothing shown", shown);
			LootItem bag = play.Named("LootBag").GetComponent<LootItem>();
			Assert.Equal(new[] { ItemType.Wood, ItemType.Leaf, ItemType.Stone }, bag.loot.Select(l => l.item));
			Assert.Equal("Loot", bag.tag);
			InventoryBackpack.Instance.maxSize = 120;
			play.Run("click Loot", "wait 3");
			// The second attempt finishes the bag. The score totals 10 over both attempts, the
			// same as one full looting.
			Assert.Equal((5, 10), (Count(ItemType.Wood), play.Find<PlayerData>().scores));

			// Looting the bush, leaving and coming back: the coconuts reach 5 (3 from the bag plus
			// 2), and the emptied bush stays untagged with no button.
			shown = play.Run("goto 44 1 40", "click Loot", "wait 3", "goto 0 1 0", "wait 1", "goto 44 1 40", "wait 1", "show Loot");
			Assert.Equal(5, Count(ItemType.Coconut));
			Assert.Equal("Untagged", play.Named("BerryBush").tag);
			Assert.Contains("Loot is hidden", shown);
		}
	}

	[Fact]
	public void HotPanelShowsTheBackpackTotalAfterLooting()
	{
		using (Play play = NewGame("goto 40 1 40", "click Loot", "wait 3", "click Inventory", "drag InventoryBackpack/Coconut InventoryHotPanel", "click CloseInventory"))
		{
			string shown = play.Run("goto 44 1 40", "click Loot", "wait 3", "show InventoryHotPanel/Coconut");
			// The hot panel's count follows the backpack total, 3 plus 2, and is not frozen at the
			// count from when the stack was dragged.
			Assert.Equal(5, InventoryHotPanel.Instance.GetItemCount(ItemType.Coconut));
			Assert.Contains("Count: \"5\"", shown);

			// Moving every coconut into the chest also removes them from the hot panel.
			play.Run("goto 48 1 40", "click Loot", "wait 3", "click BoxPack/MagicCrystal", "click BackpackItems/Coconut", "click CloseBox");
			Assert.False(InventoryHotPanel.Instance.HaveItem(ItemType.Coconut));
			GameController.Instance.LootTheItem(ItemType.Coconut, 1);
			play.Run("click Inventory", "drag InventoryBackpack/Coconut InventoryHotPanel", "click CloseInventory");
			play.Run("goto 0 1 0", "wait 1", "goto 48 1 40", "click Loot", "wait 3", "click BoxPack/Coconut", "click CloseBox");
			// One new coconut plus the 5 taken back from the chest gives 6, and the hot panel
			// shows the same 6.
			Assert.Equal((6, 6), (Count(ItemType.Coconut), InventoryHotPanel.Instance.GetItemCount(ItemType.Coconut)));
		}
	}

	[Fact]
	public void ChestMovesStacksBetweenBoxAndBackpackAndVanishesWhenEmptied()
	{
		using (Play play = NewGame("goto 48 1 40"))
		{
			string shown = play.Run("click Loot", "wait 3", "show BoxPack", "click BoxPack/Stone", "click BackpackItems/TV3", "click BackpackItems/Axe");
			// The open chest pauses the game, with timeScale 0.
			Assert.Equal(0, Time.timeScale);
			Assert.Contains("Items/ItemPart(Clone): image Rope\n  Items/ItemPart(Clone)/Count: \"2\"", shown);
			Assert.Equal((7, 0, 1), (Count(ItemType.Stone), Count(ItemType.TV3), Count(ItemType.Axe)));
			Assert.Equal(3, BoxPack.Instance.currentSize);
			play.Run("click CloseBox");
			Chest chest = play.Named("Chest").GetComponent<Chest>();
			// On close, the chest's loot is rewritten from the box contents, including the 1000
			// TV3 moved in from the backpack.
			Assert.Equal(new[] { (ItemType.Rope, 2), (ItemType.MagicCrystal, 1), (ItemType.TV3, 1000) }, chest.loot.Select(l => (l.item, l.minCount)));
			Assert.Equal(1, Time.timeScale);

			play.Run("goto 0 1 0", "wait 1", "goto 48 1 40", "click Loot", "wait 3", "click BoxPack/Rope", "click BoxPack/MagicCrystal", "click BoxPack/TV3", "click CloseBox", "wait 1");
			Assert.NotNull(play.Named("Chest"));
			play.Run("wait 1");
			// The emptied chest survives one second after closing and is destroyed by two.
			Assert.Null(play.Named("Chest"));
			Assert.Equal((2, 1, 1000), (Count(ItemType.Rope), Count(ItemType.MagicCrystal), Count(ItemType.TV3)));
		}
	}

	[Fact]
	public void GeneratedChestRollsItsLootByGrade()
	{
		using (Play play = NewGame("goto 52 1 40", "click Loot", "wait 3"))
		{
			var rolled = BoxPack.Instance.itemsDictionary.Values.Select(i => (i.itemStats.Grade, i.count)).ToList();
			Assert.True(rolled.Count(r => r.Grade == itemsGrade.Low) >= 2);
			// Low-grade stacks hold 1 to 8 items and other grades 1 to 2, with at least two
			// low-grade stacks and no map.
			Assert.All(rolled, r => Assert.InRange(r.count, 1, r.Grade == itemsGrade.Low ? 8 : 2));
			Assert.DoesNotContain(rolled, r => r.Grade == itemsGrade.Map);
		}
	}

	[Fact]
	public void StacksEquipEatWearBuildAndEnchantOnlyAToolAfterTheDialog()
	{
		using (Play play = NewGame())
		{
			GameController gc = GameController.Instance;
			gc.LootTheItem(ItemType.Coconut, 2);
			gc.LootTheItem(ItemType.YHat, 1);
			gc.LootTheItem(ItemType.MagicCrystal, 1);
			// Clicking a tool in the backpack equips it and closes the inventory panel.
			string shown = play.Run("click Inventory", "click InventoryBackpack/Knife", "show InventoryPanel");
			Assert.Equal(ItemType.Knife, gc.weaponController.currentWeaponType);
			Assert.Contains("InventoryPanel is hidden", shown);

			play.Run("click Inventory", "click InventoryBackpack/Coconut/Use", "click InventoryBackpack/YHat/Use");
			// Using a coconut eats one of the two and plays the eat sound.
			Assert.Equal(1, Count(ItemType.Coconut));
			Assert.True(gc.soundEat.isPlaying);
			Assert.Equal(ItemType.YHat, gc.clothController.weared[Slot.head].Stats.type);
			// Using a buildable hands it to the creator as the object to place.
			play.Run("click InventoryBackpack/Bookcase1/Use");
			Assert.Equal(ItemType.Bookcase1, gc.creator.objtype);
			Assert.NotNull(gc.creator.obj);

			// Moving the pick-axe into the equipped panel first makes it the tool that the
			// crystal's dialog enchants on Accept.
			shown = play.Run("click Inventory", "drag InventoryBackpack/PickAxe InventoryEquipped", "click Inventory", "click InventoryBackpack/MagicCrystal/Use", "show ModalWindow", "click Accept");
			Assert.Contains("This tool in your hands become magical", shown);
			Weapon pick = gc.weaponController.GetWeapon(ItemType.PickAxe);
			Assert.True(pick.isEnchanted);
			Assert.Equal(pick, gc.weaponController.currentWeapon);
			Assert.Equal(0, Count(ItemType.MagicCrystal));
			Assert.True(play.Named("MagicCrystalEnchant").GetComponent<AudioSource>().isPlaying);
			Assert.Contains("image MagicCrystal", play.Run("click Inventory", "show InventoryBackpack/PickAxe"));

			gc.LootTheItem(ItemType.MagicCrystal, 1);
			gc.Equip(ItemType.Fists);
			// With bare fists the crystal opens no dialog.
			Assert.Contains("ConfirmWindow is hidden", play.Run("click Inventory", "click InventoryBackpack/MagicCrystal/Use", "show ConfirmWindow"));
			gc.Equip(ItemType.Axe);
			play.Run("click Inventory", "click InventoryBackpack/MagicCrystal/Use", "click Deny");
			Assert.False(gc.weaponController.GetWeapon(ItemType.Axe).isEnchanted);
			// Deny leaves the axe plain and keeps the crystal.
			Assert.Equal(1, Count(ItemType.MagicCrystal));
		}
	}

	[Fact]
	public void EnchantingWithTheEquippedPanelEmptyCastsOnTheToolInHand()
	{
		using (Play play = NewGame())
		{
			GameController.Instance.LootTheItem(ItemType.MagicCrystal, 1);
			string log = play.Run("click Inventory", "click InventoryBackpack/MagicCrystal/Use", "click Accept", "show ConfirmWindow");
			// In a fresh game the equipped panel is empty, and the spell goes to the axe in hand.
			Assert.Contains("cast spell on Axe", log);
			Assert.Contains("ConfirmWindow is hidden", log);
			Assert.True(GameController.Instance.weaponController.GetWeapon(ItemType.Axe).isEnchanted);
			Assert.Equal(0, Count(ItemType.MagicCrystal));
		}
	}

	[Fact]
	public void DraggingAddsUsablesToTheHotPanelAndEquipsATool()
	{
		using (Play play = NewGame())
		{
			GameController gc = GameController.Instance;
			gc.LootTheItem(ItemType.Coconut, 3);
			gc.LootTheItem(ItemType.Wood, 4);
			InventoryItemPart coconut = InventoryBackpack.Instance.itemsDictionary[ItemType.Coconut].parts[0];
			Transform cell = coconut.transform.parent;
			string shown = play.Run("click Inventory", "drag InventoryBackpack/Coconut InventoryHotPanel", "drag InventoryBackpack/Wood InventoryHotPanel", "show InventoryHotPanel");
			Assert.Contains("image Coconut\n  Items/ItemPart(Clone)/Count: \"3\"", shown);
			// Wood is not usable, so dragging it leaves the hot panel without it.
			Assert.False(InventoryHotPanel.Instance.HaveItem(ItemType.Wood));
			Assert.Equal(3, Count(ItemType.Coconut));
			// The dragged part returns to its own cell and accepts raycasts again, and the counts
			// are unchanged.
			Assert.Equal(cell, coconut.transform.parent);
			Assert.True(coconut.canvasGroup.blocksRaycasts);

			shown = play.Run("drag InventoryBackpack/Knife InventoryEquipped", "show InventoryPanel");
			Assert.Equal(ItemType.Knife, gc.weaponController.currentWeaponType);
			Assert.True(play.Named("InventoryEquipped").GetComponent<InventoryEquipped>().HaveItem(ItemType.Knife));
			Assert.Contains("InventoryPanel is hidden", shown);
			// The static drag slot is cleared once the drop is handled.
			Assert.Null(InventoryItem.itemBeingDragged);
		}
	}

	[Fact]
	public void HudShowsStatsGoldResourcesAndAtMostThreeJournalLines()
	{
		using (Play play = NewGame("goto 40 1 40", "click Loot", "wait 3"))
		{
			string journal = play.Run("show LootJournal");
			// The bag's four loot lines exceed the limit of three, so "Stone +2" waits its turn.
			Assert.Equal(3, Lines(journal));
			Assert.DoesNotContain("Stone +2", journal);
			journal = play.Run("wait 3", "show LootJournal");
			Assert.Equal(1, Lines(journal));
			// Three seconds later, only the stone line remains.
			Assert.Contains("\"Stone +2\"", journal);
			string shown = play.Run("show Resources", "click Inventory", "show InventoryStats");
			Assert.Contains("WoodCount: \"5\"\n  StoneCount: \"2\"\n  LeafCount: \"4\"\n  FishCount: \"0\"\n  PositiveCount: \"0\"", shown);
			Assert.Contains("HealthStat: \"100/100\"", shown);
			Assert.Contains("GoldStat: \"10\"", shown);
		}
	}
}
