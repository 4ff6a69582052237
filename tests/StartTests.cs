/*
 * Checks what a new game starts with and what a second run restores from its save. Tools holds the
 * hot-panel order that both tests expect. The second test changes position, inventory, worn
 * clothes, day, XP, fulness and a skill, autosaves, quits, and then reopens on the same SaveFolder
 * to compare.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// The start: Start in the menu loads the game scene, a new game gets its starter stock, and a later
/// run continues the save.
/// </summary>
public class StartTests
{
	/// <summary>
	/// Order matters, because Assert.Equal compares the key sequences element by element.
	/// </summary>
	static readonly ItemType[] Tools = { ItemType.Axe, ItemType.PickAxe, ItemType.Knife, ItemType.FishingPole };

	[Fact]
	public void NewGameGetsTheStarterStockWithTheAxeInHand()
	{
		using (Play play = new Play())
		{
			string shown = play.Run("click Start", "wait 1", "show InventoryHotPanel", "click Inventory", "show InventoryBackpack");
			Assert.Equal(Tools, InventoryHotPanel.Instance.itemsDictionary.Keys);
			Assert.Equal(ItemType.Axe, play.Find<WeaponController>().currentWeaponType);
			// Bookcase1 and DoorFrame13 come with 1000 each, and every tool with one.
			Assert.Equal(1000, Count(ItemType.Bookcase1));
			Assert.Equal(1000, Count(ItemType.DoorFrame13));
			Assert.All(Tools, t => Assert.Equal(1, Count(t)));
			Assert.Contains("InventoryHotPanel:\n  Items/ItemPart(Clone): image Axe\n  Items/ItemPart(Clone): image PickAxe", shown);
			Assert.Contains("Items/ItemPart(Clone): image TV3\n  Items/ItemPart(Clone)/Count: \"1000\"", shown);
			Assert.Contains("Capacity: \"112 / 120\"", shown);
			// Starter items are added without the "+" loot notice.
			Assert.DoesNotContain("Bookcase1 +", shown);
			Assert.Equal(1, PlayerPrefs.GetInt("gameStart"));
			// A new game writes gameStart, tutor_ and the starter item counts to PlayerPrefs.
			Assert.Equal(1, PlayerPrefs.GetInt("tutor_"));
			Assert.Equal(1000, PlayerPrefs.GetInt("item" + (int)ItemType.TV3));
		}
	}

	[Fact]
	public void ASecondRunContinuesTheSave()
	{
		using (Play first = new Play())
		{
			GameController gc = first.Begin("goto 12 2 -7");
			gc.LootTheItem(ItemType.Wood, 7);
			gc.LootTheItem(ItemType.YHat, 1);
			gc.Wear(ItemType.YHat);
			gc.daynight.currentDay = 3;
			// 20 XP is enough to bring the player to level 2 in the second run.
			gc.playerData.PlayerXPAdd(20);
			gc.playerData.ChangeFulness(-40);
			SkillController.Instance.AddStep(Skills.Lumbering, 12);
			Assert.Contains("AutoSaving...", first.Autosave());
			// The saved time of day and fulness become the baselines for the second run.
			float time = PlayerPrefs.GetFloat("daytime");
			int fulness = PlayerPrefs.GetInt("Fullnes");
			// Fulness is saved as an int. After the -40 change and the drift it lands between 55
			// and 59.
			Assert.InRange(fulness, 55, 59);
			first.Quit();

			using (Play second = new Play(first.SaveFolder))
			{
				gc = second.Begin();
				string shown = second.Run("show Level", "click Inventory", "show Head");
				PlayerData pd = gc.playerData;
				Assert.Equal(7, Count(ItemType.Wood));
				Assert.Equal(1000, Count(ItemType.Bookcase1));
				Assert.Equal(Tools, InventoryHotPanel.Instance.itemsDictionary.Keys.ToArray());
				Assert.Equal(2, pd.playerLVL);
				Assert.Equal(20, pd.playerXP);
				Assert.Contains("Level:\n  \"2\"", shown);
				Assert.Equal(3, gc.daynight.currentDay);
				// Time may move on by up to 0.5, and fulness may drop by up to 0.5, while the
				// second run begins.
				Assert.InRange(gc.daynight.stime, time, time + 0.5f);
				Assert.InRange(pd.fulnessCurrent, fulness - 0.5f, fulness);
				// The saved spot comes back at a height of 3.3, not the 2 given to goto.
				Assert.Equal(new Vector3(12, 3.3f, -7), GameObject.Find("FPSController").transform.position);
				Assert.Equal(105, pd.healthMax);
				Assert.True(gc.clothController.weared.ContainsKey(Slot.head));
				Assert.Contains("Head:\n  image YHat", shown);
				// The 12 Lumbering steps come back as level 1 with 2 steps.
				Assert.Equal(1, SkillController.Instance.GetSkillLevel(Skills.Lumbering));
				Assert.Equal(2, SkillController.Instance.GetSkill(Skills.Lumbering).steps);
			}
		}
	}
}
