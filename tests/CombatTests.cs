/*
 * Checks tools, resources, animals, skills and clothes by playing a Play session and reading the
 * components it finds. These are WeaponController, BotController, BotSpawnPoint, SkillController
 * and the player data behind GameController. The tests rely on fixed map places: a tree at x -20,
 * a rock at -24 and a bush at -28 along z 20, with the animal spawn point near x -40. Lamb polls
 * for the spawned animal, and Skill and Data give short access to the singletons. Several tests
 * set skill or player levels directly to steer the rules they check.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// Tools and combat: attacking with the held tool, trees, rocks and bushes, animals, the bow, the
/// fishing rod, the animals' spawn point and ways, skills and clothes.
/// </summary>
public class CombatTests
{
	/// The lamb of the spawn point, once it has come.
	static BotController Lamb(Play play)
	{
		// Polls up to 100 times at 0.2 seconds each, so it waits at most 20 seconds of game time
		// and returns null if no animal has spawned.
		for (int i = 0; i < 100 && play.Find<BotController>() == null; i++) play.Run("wait 0.2");
		return play.Find<BotController>();
	}

	static SkillController.Skill Skill(Skills s) { return SkillController.Instance.GetSkill(s); }

	static PlayerData Data { get { return GameController.Instance.playerData; } }

	[Fact]
	public void TheAttackButtonSwingsTheToolUntilItBreaksAndFallsBackToFists()
	{
		using (Play play = new Play())
		{
			play.Begin();
			// Four seconds of knife hits at the tree wear it to 50%. Another 4.5 seconds break it,
			// and the hand falls back to Fists.
			string shown = play.Run("goto -20 1 20", "click InventoryHotPanel/Knife", "hold Attack 4", "show WeaponPercent",
				"hold Attack 4.5", "show LootJournal", "show Weapon", "show InventoryHotPanel");
			WeaponController wc = play.Find<WeaponController>();
			Assert.Contains("WeaponPercent:\n  \"50%\"", shown);
			Assert.Contains("\"Knife is broken\"", shown);
			Assert.Contains("Weapon:\n  image Fists", shown);
			// Searches only from the hot panel section onward, so a Knife image elsewhere in the
			// output does not count.
			Assert.DoesNotContain("image Knife", shown.Substring(shown.IndexOf("InventoryHotPanel:")));
			Assert.False(InventoryBackpack.Instance.HaveItem(ItemType.Knife));
			// Once broken, the knife's Weapon entry is back at full durability, 100.
			Assert.Equal(100, wc.GetWeapon(ItemType.Knife).durability);
			Assert.Contains("Action", wc.handAnimator.triggerLog);
			// The swings cost energy, leaving 55 to 75.
			Assert.InRange(Data.energyCurrent, 55, 75);
		}
	}

	[Fact]
	public void WearFollowsTheSkillAndTheEnchantmentOnHitsOnlyAndASpareCopyStaysInHand()
	{
		using (Play play = new Play())
		{
			play.Begin("goto -20 1 20", "hold Attack 0.5", "wait 1");
			Weapon axe = play.Find<WeaponController>().currentWeapon;
			// Half a second of axe hits at the tree costs one point of wear, from 100 to 99.
			Assert.Equal(99, axe.durability, 3);
			Skill(Skills.Lumbering).level = 10;
			axe.isEnchanted = true;
			play.Run("hold Attack 0.5", "wait 1");
			Assert.Null(play.Named("Tree"));
			// With Lumbering at level 10 and the enchantment, a hit costs 0.33. Two more hits fell
			// the tree, leaving 99 - 0.66.
			Assert.Equal(99 - 0.33f * 2, axe.durability, 3);
			float energy = Data.energyCurrent;
			play.Run("hold Attack 0.5");
			// With the tree gone, the swing hits nothing: durability stays the same, but energy
			// still drops by more than 3.
			Assert.Equal(99 - 0.33f * 2, axe.durability, 3);
			Assert.True(Data.energyCurrent < energy - 3);
			play.Run("wait 1");

			GameController.Instance.LootTheItem(ItemType.PickAxe, 1);
			play.Run("goto -24 1 20", "click InventoryHotPanel/PickAxe");
			Weapon pick = play.Find<WeaponController>().currentWeapon;
			// A second pickaxe was looted above, so breaking this one at durability 1 leaves one
			// copy. The same Weapon object stays in hand, reset to 100.
			pick.durability = 1;
			play.Run("hold Attack 0.5", "wait 1");
			Assert.Equal(1, Count(ItemType.PickAxe));
			Assert.Equal(1, InventoryHotPanel.Instance.itemsDictionary[ItemType.PickAxe].count);
			Assert.Same(pick, play.Find<WeaponController>().currentWeapon);
			Assert.Equal(100, pick.durability);
		}
	}

	[Fact]
	public void TreesRocksAndBushesTakeHitsByTheirArmourAndGiveTheirLoot()
	{
		using (Play play = new Play())
		{
			play.Begin();
			// The axe takes the tree to half health in 0.6 seconds and then fells it; the pickaxe
			// takes 2.5 seconds for the rock and the knife 1.6 for the bush.
			string shown = play.Run("goto -20 1 20", "hold Attack 0.6", "show ResourceHealth", "hold Attack 1", "wait 0.5",
				"goto -24 1 20", "click InventoryHotPanel/PickAxe", "hold Attack 2.5", "wait 0.5",
				"goto -28 1 20", "click InventoryHotPanel/Knife", "hold Attack 1.6", "wait 0.5");
			Assert.Contains("ResourceHealth:\n  Bar/Fill: fill 0.50", shown);
			Assert.Null(play.Named("Tree") ?? play.Named("Rock"));
			foreach (ItemType t in new[] { ItemType.Wood, ItemType.Stone, ItemType.Leaf })
				Assert.InRange(Count(t), 2, 4);
			Assert.All(new[] { Skills.Lumbering, Skills.Mining, Skills.Squirrel }, s => Assert.Equal(1, Skill(s).steps));
			Assert.Equal(3, Data.scores);
			// Three resources give 3 scores and 15 XP, 5 XP each.
			Assert.Equal(15, Data.playerXP);
			TreeController bush = play.Named("LeafBush").GetComponent<TreeController>();
			// The bush is not destroyed: it moves to (-100, 0, 0) with its health refilled, which
			// the next test uses.
			Assert.Equal(new Vector3(-100, 0, 0), bush.transform.position);
			Assert.Equal(bush.treeHealthMax, bush.treeHealth);
		}
	}

	[Fact]
	public void TheKnifeBarelyCutsATreeAndAKeptBushsLootIsModifiedByTheSkillOnce()
	{
		using (Play play = new Play())
		{
			play.Begin();
			string shown = play.Run("goto -20 1 20", "click InventoryHotPanel/Knife", "hold Attack 0.5", "show ResourceHealth");
			// The knife barely cuts the tree: half a second leaves 92% of its health.
			Assert.Contains("fill 0.92", shown);
			TreeController bush = play.Named("LeafBush").GetComponent<TreeController>();
			Skill(Skills.Squirrel).level = 3;
			play.Run("goto -28 1 20", "hold Attack 1.6", "wait 0.5");
			// With Squirrel at level 3, the harvest writes its changed count back into the bush's
			// loot entry.
			int first = bush.loot[0].minCount;
			Assert.Equal(first, Count(ItemType.Leaf));
			play.Run("goto -100 0 -2", "hold Attack 1.6", "wait 0.5");
			// Hitting the moved bush again keeps the same minCount and gives the same amount, so
			// the skill changed the count once: 2 × first leaves.
			Assert.Equal(first, bush.loot[0].minCount);
			Assert.Equal(2 * first, Count(ItemType.Leaf));
		}
	}

	[Fact]
	public void AnAnimalHitByTheToolShowsItsHealthFollowsDiesGivesItsLootAndItsSpawnPointForgetsIt()
	{
		using (Play play = new Play())
		{
			play.Begin("goto -40 1 20");
			BotController lamb = Lamb(play);
			BotSpawnPoint point = play.Find<BotSpawnPoint>();
			Assert.Equal(new[] { lamb.gameObject }, point.currentBots);
			play.Run("wait 5");
			// After five seconds the lamb is aggressive and keeps 1.5 to 1.8 from the player.
			Assert.Equal(BotAggressiveness.Aggressive, lamb.BehaviourType);
			Assert.InRange(lamb.CurrentDistance, 1.5f, 1.8f);
			string shown = play.Run("hold Attack 0.6", "show ResourceHealth");
			Assert.InRange(lamb.HealthCurrent, 3, 3.5f);
			Assert.Contains("ResourceHealth:\n  Bar/Fill: fill 0.6", shown);
			play.Run("hold Attack 1.6");
			Assert.Equal(0, lamb.HealthCurrent);
			Assert.Equal(1, Skill(Skills.Hunting).steps);
			// Death removes the lamb from the static allBots list at once.
			Assert.Empty(BotSpawnPoint.allBots);
			Assert.Contains("Meat +2", play.Run("goto -40 1 10", "goto -40 1 20", "click Loot", "wait 3", "show LootJournal"));
			play.Run("wait 1.6");
			// The body is destroyed within 1.6 more seconds, and currentBots then holds no
			// destroyed entries.
			Assert.True(lamb == null);
			Assert.True(point.currentBots.All(b => b != null));
		}
	}

	[Fact]
	public void TheBowNocksAnArrowThenShootsItAtTheAnimal()
	{
		using (Play play = new Play())
		{
			play.Begin();
			string shown = play.Run("goto -32 1 20", "click Loot", "wait 3", "click Inventory", "click InventoryBackpack/Bow", "show Weapon", "show WeaponReload", "goto -40 1 20");
			Assert.Contains("Weapon:\n  image Bow", shown);
			// The bow and its arrows come from the loot at x -32, and WeaponReload shows the 10
			// arrows.
			Assert.Contains("WeaponReload:\n  \"10\"", shown);
			BotController lamb = Lamb(play);
			// Standing at y 0.5 puts the bow under the sight. The first half-second hold nocks an
			// arrow, and the second shoots it.
			play.Run("wait 4", "goto -40 0.5 12", "hold Attack 0.5");
			Bow bow = (Bow)play.Find<WeaponController>().currentWeapon;
			Assert.True(bow.charged);
			Arrow arrow = bow.arrowPlace.GetComponentInChildren<Arrow>();
			Assert.NotNull(arrow);
			shown = play.Run("hold Attack 0.5", "show WeaponReload", "wait 1");
			// The bow sits under the sight, so the arrow rises to the lamb in sight, not to the pond behind it.
			Assert.True(arrow.transform.forward.y > 0.05f);
			Assert.False(bow.charged);
			// One shot uses one arrow (10 to 9), kills the lamb, adds a hunting step and costs the
			// bow 2 points of wear.
			Assert.Equal(9, Count(ItemType.Arrow));
			Assert.Contains("WeaponReload:\n  \"9\"", shown);
			Assert.Equal(0, lamb.HealthCurrent);
			Assert.Equal(1, Skill(Skills.Hunting).steps);
			Assert.Equal(98, bow.durability);
		}
	}

	[Fact]
	public void TheFishingRodChargesAndUnchargesWithoutWear()
	{
		using (Play play = new Play())
		{
			play.Begin();
			// The first hold charges the rod with its tip collider off. After walking forward for
			// half a second, a second hold uncharges it with no wear.
			string shown = play.Run("click InventoryHotPanel/FishingPole", "show Weapon", "hold Attack 0.5");
			FishingRod rod = (FishingRod)play.Find<WeaponController>().currentWeapon;
			Assert.Contains("Weapon:\n  image FishingPole", shown);
			Assert.True(rod.charged);
			Assert.False(rod.GetComponentInChildren<Fishing>().tipCollider.enabled);
			play.Run("axis Vertical 1", "wait 0.5", "axis Vertical 0", "wait 1", "hold Attack 0.5");
			Assert.False(rod.charged);
			Assert.Equal(100, rod.durability);
		}
	}

	[Fact]
	public void TheSpawnPointSpawnsByLevelDayTimeAndDistanceAndTheAnimalWandersFleesChasesAndTurns()
	{
		using (Play play = new Play())
		{
			// At z -30 the player is too far from the spawn point, so nothing spawns in 8 seconds.
			play.Begin("goto -40 1 -30", "wait 8");
			BotSpawnPoint point = play.Find<BotSpawnPoint>();
			Assert.Null(play.Find<BotController>());
			// Level 6 stops spawning even in range.
			Data.playerLVL = 6;
			play.Run("goto -40 1 20", "wait 8");
			Assert.Null(play.Find<BotController>());
			Data.playerLVL = 1;
			// Picks the half of the day the current time is not in, taking time below 0.3 as
			// night, so nothing spawns.
			point.dayTimeSpawn = DayNightSurvival.Instance.time < 0.3f ? DayTime.Day : DayTime.Night;
			play.Run("wait 8");
			Assert.Null(play.Find<BotController>());
			point.dayTimeSpawn = DayTime.AllDay;
			BotController lamb = Lamb(play);
			play.Run("wait 0.1");
			float d = lamb.CurrentDistance;
			play.Run("wait 1");
			// In one second the wandering lamb comes 1.5 to 3 units closer.
			Assert.InRange(lamb.CurrentDistance, d - 3, d - 1.5f);

			play.Run("goto -40 1 -5", "wait 1");
			Assert.Equal(BotAggressiveness.Calm, lamb.BehaviourType);
			Vector3 at = lamb.transform.position;
			// Once calm, the lamb flees when the player stands 8 behind it: the distance grows to
			// 9.5 to 11 and it faces +z.
			play.Run(Goto(new Vector3(at.x, 1, at.z - 8)), "wait 1");
			Assert.InRange(lamb.CurrentDistance, 9.5f, 11);
			Assert.True(Vector3.Dot(lamb.transform.forward, Vector3.forward) > 0.99f);

			lamb.transform.position = new Vector3(-40, 1, 47.5f);
			play.Run("goto -40 1 36", "wait 0.1");
			// Put at z 47.5 with the player at 36, it turns to face -z, and its wtmr passes 4.
			Assert.True(Vector3.Dot(lamb.transform.forward, new Vector3(0, 0, -1)) > 0.99f);
			Assert.True(lamb.wtmr > 4);
			Transform fish = play.Named("Fish").transform;
			float y = fish.localPosition.y;
			play.Run("goto -40 1 -20", "wait 0.5");
			// The fish bobs, so its local y changes within half a second.
			Assert.NotEqual(y, fish.localPosition.y);
			// Going to z -20 removes the lamb and empties allBots.
			Assert.True(lamb == null);
			Assert.Empty(BotSpawnPoint.allBots);
		}
	}

	[Fact]
	public void ASavedAnimalComesBackOnContinue()
	{
		using (Play first = new Play())
		{
			first.Begin("goto -40 1 20");
			BotController lamb = Lamb(first);
			first.Run("wait 1");
			// Added to the saver's botList by hand so that SaveAll writes it.
			GameController.Instance.saver.botList.Add(lamb);
			Vector3 at = lamb.transform.position;
			GameController.Instance.saver.SaveAll();
			first.Quit();
			using (Play second = new Play(first.SaveFolder))
			{
				second.Run("click Start", "wait 0.02");
				BotController back = second.Find<BotController>();
				Assert.Equal(ItemType.BotLamb, back.botType);
				// Compared with each saved coordinate cut to an integer, as an int cast does; e.g.
				// x -40.7 gives -40.
				Assert.InRange(Vector3.Distance(new Vector3((int)at.x, (int)at.y, (int)at.z), back.transform.position), 0, 0.1f);
				Assert.Equal(new[] { back }, GameController.Instance.saver.botList);
			}
		}
	}

	[Fact]
	public void SkillRowsFillFromTheSaveAndSpendTheLevelUpPointsAndTheStatsStepTheirSkills()
	{
		using (Play play = new Play())
		{
			// Set before Begin, so the Lumbering row starts with 5 steps and its bar half full.
			PlayerPrefs.SetInt("skillLumberingStep", 5);
			play.Begin();
			Assert.Equal(13, SkillController.Instance.skillListContainer.childCount);
			Assert.Equal(0.5f, Skill(Skills.Lumbering).prefab.bar.indicatorImage.fillAmount);
			Data.PlayerXPAdd(15);
			// 15 XP give one skill point, so the second Lumbering click has nothing to spend and
			// the level stays 1.
			string shown = play.Run("click Skills", "show SkillWindow/SkillPoints", "click SkillWindow/Lumbering", "click SkillWindow/Lumbering", "show SkillWindow/SkillPoints");
			Assert.Contains("SkillPoints:\n  \"Skill points: 1\"", shown);
			Assert.Contains("SkillPoints:\n  \"Skill points: 0\"", shown);
			Assert.Equal(1, Skill(Skills.Lumbering).level);
			Assert.Equal(5, Skill(Skills.Lumbering).steps);
			Assert.Equal("1", Skill(Skills.Lumbering).prefab.level.text);
			// At level 1, Get3xValue gives 1 - 0.067.
			Assert.Equal(1 - 0.067f, SkillController.Instance.Get3xValue(Skills.Lumbering), 3);

			play.Run("click CloseSkills");
			Data.ChangeHealth(-30);
			Data.ChangeEnergy(-100);
			// Losing health and emptying energy, then five seconds, raise Health and Stamina to
			// level 1. Each maximum goes from 100 to 110, and Starve gains steps.
			play.Run("wait 5");
			Assert.Equal(1, Skill(Skills.Health).level);
			Assert.Equal(110, Data.healthMax);
			Assert.Equal(1, Skill(Skills.Stamina).level);
			Assert.Equal(110, Data.energyMax);
			Assert.True(Skill(Skills.Starve).steps > 0);
		}
	}

	[Fact]
	public void ClothesFillTheirSlotsAddStatsComeOffAndWearOutUnderHits()
	{
		using (Play play = new Play())
		{
			GameController gc = play.Begin();
			gc.LootTheItem(ItemType.YHat, 1);
			gc.LootTheItem(ItemType.SmallBag, 1);
			int size = InventoryBackpack.Instance.maxSize;
			// The hat gives 5% armour and the bag 5 more backpack slots. Clicking Head takes the
			// hat off into the backpack and leaves the bag worn.
			string shown = play.Run("click Inventory", "click InventoryBackpack/YHat/Use", "click InventoryBackpack/SmallBag/Use", "show Head", "show Armor", "click Bag", "click Head", "show Head", "show Armor");
			Assert.Contains("Head:\n  image YHat", shown);
			Assert.Contains("Armor:\n  \"5%\"", shown);
			Assert.Contains("Head:\n  image EmptyHead\nArmor:\n  \"0%\"", shown);
			Assert.Equal(size + 5, InventoryBackpack.Instance.maxSize);
			Assert.True(gc.clothController.weared.ContainsKey(Slot.bag));
			Assert.Equal(1, Count(ItemType.YHat));
			Assert.Equal(100, Data.healthMax);

			play.Run("click InventoryBackpack/YHat/Use", "click CloseInventory");
			// Worn again, the hat adds 5 to healthMax and 0.1 to cold resistance.
			Assert.Equal(105, Data.healthMax);
			Assert.Equal(0.1f, gc.clothController.coldResistance);
			// Deals hits of 0.1 health every 0.02 seconds, at most 300 times, until the hat leaves
			// the head slot, collecting the floated texts as it goes.
			for (int i = 0; i < 300 && gc.clothController.weared.ContainsKey(Slot.head); i++)
			{
				Data.ChangeHealth(-0.1f);
				shown += play.Run("show FloatedText", "wait 0.02");
			}
			Assert.Contains("\"Hit: head - 95\"", shown);
			Assert.Contains("\"YHat is broken\"", play.Run("show LootJournal"));
			Assert.Equal(100, Data.healthMax);
			// When the hat breaks, its health bonus is gone and its Durability is left at 1.
			Assert.Equal(1, gc.clothController.clothes[ItemType.YHat].Durability);
		}
	}
}
