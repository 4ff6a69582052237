/*
 * Drives whole play sessions through a Play harness. Each test starts a game, moves the player
 * with goto, clicks named UI objects and waits game time. It then checks the InventoryBackpack,
 * BuildSaver and GameController singletons and the text that show commands return. Use and Build
 * wrap the usual placement steps, so a test names only an item and a spot. Two tests open a second
 * Play on the first one's SaveFolder to check what a continued game restores, so the first session
 * must save and quit before the second starts.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>
/// Building: placing a build with the creator, the positive counter, saved builds, resource
/// respawn and generators. The good place is at x 0, the bad one at x 10, on the line z 100.
/// </summary>
public class BuildingTests
{
	/// Uses the build item from its backpack stack, as the stack's use does.
	static Creator Use(Play play, ItemType type)
	{
		// Takes the first part of the item's backpack stack, so the item must already be in the
		// backpack. The short wait lets the creator appear before Find looks for it.
		InventoryBackpack.Instance.itemsDictionary[type].parts[0].UseItem();
		play.Run("wait 0.1");
		return play.Find<Creator>();
	}

	static GameObject Build(Play play, ItemType type, float x, float z = 97, params string[] commands)
	{
		// Moves first because the creator places the build where the player stands. With the
		// default z 97 the build lands on the line z 100, as the first test shows.
		play.Run(Goto(new Vector3(x, 1, z)));
		// Taken before the Build click, so the reference returned is the object that gets placed;
		// commands such as "click RotateSlider" act on it in between.
		GameObject built = Use(play, type).obj;
		play.Run(commands);
		play.Run("click Build");
		return built;
	}

	/// <summary>
	/// The creator's material marks its state: the tests expect On in the good place, Out in the
	/// bad place and Of where nothing may be built.
	/// </summary>
	static Material Mark(Creator cr) { return cr.GetComponent<MeshRenderer>().sharedMaterial; }

	[Fact]
	public void UsingABuildItemPlacesItWhereTheCreatorStands()
	{
		using (Play play = new Play())
		{
			play.Begin("goto 0 1 97");
			Creator cr = Use(play, ItemType.Bench1);
			GameObject bench = cr.obj;
			// While placing, both of the creator's box colliders are triggers; after the cancel
			// below, only one is left.
			Assert.Equal(new[] { true, true }, cr.GetComponentsInChildren<BoxCollider>().Select(b => b.isTrigger));
			// The build waits far below the world, at y -1000, until it is built.
			Assert.Equal(new Vector3(0, -1000, 0), bench.transform.position);
			// Standing at 0.3, 97.2 still gives 0, 0, 100, so the position is snapped; one
			// RotateSlider click turns it to 180 degrees.
			play.Run("click RotateSlider", "goto 0.3 1 97.2");
			Assert.Equal(new Vector3(0, 0, 100), cr.transform.position);
			Assert.Equal(180, cr.transform.eulerAngles.y, 3);
			Assert.Same(cr.On, Mark(cr));
			string log = play.Run("click Build");
			Assert.Equal(new Vector3(0, 0, 100), bench.transform.position);
			Assert.Equal(180, bench.transform.eulerAngles.y, 3);
			// Building takes one item from the stack, so 999 are left.
			Assert.Equal(999, Count(ItemType.Bench1));
			Assert.Same(bench, BuildSaver.Instance.builds.Single().G_O);
			Assert.Contains("Analytics event SurvivalBuild item=" + (int)ItemType.Bench1, log);
			Assert.False(play.Named("Build").activeSelf);

			play.Run("goto 0 1 90");
			GameObject dropped = Use(play, ItemType.Bench1).obj;
			// Cancelling destroys the unbuilt object and uses no item: the count stays 999 and
			// only the first build is saved.
			play.Run("click CancelBuild", "wait 0.1");
			Assert.True(dropped == null);
			Assert.False(play.Named("CancelBuild").activeSelf);
			Assert.Equal(999, Count(ItemType.Bench1));
			Assert.Single(BuildSaver.Instance.builds);
			Assert.Single(cr.GetComponentsInChildren<BoxCollider>());
		}
	}

	[Fact]
	public void BuildsAddTheirRewardToThePositiveCounterHalfOfItInABadPlace()
	{
		using (Play play = new Play())
		{
			play.Begin();
			GameObject good = Build(play, ItemType.Tree11, 0);
			string shown = play.Run("show DeltaText", "show PositiveCount");
			Assert.Contains("DeltaText:\n  \"+1\"", shown);
			Assert.Contains("PositiveCount:\n  \"1\"", shown);
			play.Run("goto 10 1 97");
			Creator cr = Use(play, ItemType.Bench1);
			Assert.Same(cr.Out, Mark(cr));
			GameObject bad = cr.obj;
			shown = play.Run("click Build", "show DeltaText", "show PositiveCount");
			// The bench at x 10 gets coefficient 0.5, so the total is 1 + 0.5 = 1.5, while
			// PositiveCount reads 2.
			Assert.Contains("DeltaText:\n  \"+0.5\"", shown);
			Assert.Contains("PositiveCount:\n  \"2\"", shown);
			Assert.Equal(1.5f, GameController.Instance.totalCount);
			Assert.Equal(1, good.GetComponent<PositiveCounter>().coeffReward);
			Assert.Equal(0.5f, bad.GetComponent<PositiveCounter>().coeffReward);
			// The delta text hides itself within three seconds.
			Assert.Equal("DeltaText is hidden", play.Run("wait 3", "show DeltaText").Trim());
		}
	}

	[Fact]
	public void BuildsComeBackOnTheEleventhFrameOfAContinueButAFelledTreeDoesNot()
	{
		using (Play first = new Play())
		{
			first.Begin();
			Build(first, ItemType.Tree11, 0);
			Build(first, ItemType.Bench1, 10, 97, "click RotateSlider");
			// The third build, at x -20, is felled by three seconds of attacks; its saved entry
			// stays, with its type turned to Fists.
			GameObject felled = Build(first, ItemType.Tree11, -20, 90);
			first.Run("goto -20 1 92.3", "hold Attack 3");
			Assert.True(felled == null);
			Assert.Equal(ItemType.Fists, BuildSaver.Instance.builds[2].it);
			first.Autosave();
			first.Quit();

			using (Play second = new Play(first.SaveFolder))
			{
				second.Run("click Start");
				// Each 0.02 wait is one frame. Frames 2 to 10 of the continue restore nothing, and
				// the builds come back on the eleventh.
				for (int frame = 2; frame <= 10; frame++) second.Run("wait 0.02");
				Assert.Empty(BuildSaver.Instance.builds);
				second.Run("wait 0.02");
				// The felled tree's Fists entry is read back in its place, but no object stands
				// for it.
				Assert.Equal(new[] { ItemType.Tree11, ItemType.Bench1, ItemType.Fists }, BuildSaver.Instance.builds.Select(b => b.it));
				GameObject tree = BuildSaver.Instance.builds[0].G_O, bench = BuildSaver.Instance.builds[1].G_O;
				Assert.Equal(new Vector3(0, 0, 100), tree.transform.position);
				Assert.Equal(new Vector3(10, 0, 100), bench.transform.position);
				Assert.Equal(180, bench.transform.eulerAngles.y, 3);
				Assert.Equal(1, tree.GetComponent<PositiveCounter>().coeffReward);
				Assert.Equal(0.5f, bench.GetComponent<PositiveCounter>().coeffReward);
				Assert.Equal(2, GameController.Instance.totalCount);
				// currentNum counts all three saved entries, including the felled one.
				Assert.Equal(3, BuildSaver.Instance.currentNum);
			}
		}
	}

	[Fact]
	public void WallsGoOnlyOnTheirSpotsAndNothingGoesOnWaterOrOnAnotherBuild()
	{
		using (Play play = new Play())
		{
			play.Begin("goto -10 1 90").LootTheItem(ItemType.BWall, 1, true);
			MeshRenderer spot = play.Named("WallSpot").GetComponent<MeshRenderer>();
			Creator cr = Use(play, ItemType.BWall);
			GameObject wall = cr.obj;
			// While a wall is being placed, its spot is shown and the Build button stays hidden
			// until the player stands on the spot.
			Assert.True(spot.enabled);
			Assert.Same(cr.Of, Mark(cr));
			Assert.Equal("Build is hidden", play.Run("show Build").Trim());
			play.Run("goto -10 1 97", "wait 0.1", "click Build");
			// On the spot the wall goes to the spot's own place, (-10, 2, 101.5), not to the
			// snapped place in front of the player.
			Assert.Equal(new Vector3(-10, 2, 101.5f), wall.transform.position);
			Assert.False(InventoryBackpack.Instance.HaveItem(ItemType.BWall));
			Assert.False(spot.enabled);

			play.Run("goto -20 1 97");
			Use(play, ItemType.Bench1);
			Assert.False(spot.enabled);
			// cr from the wall is still the one checked, so the same Creator serves every
			// placement; here it refuses, with buildNow false.
			Assert.False(cr.buildNow);
			Assert.Same(cr.Of, Mark(cr));
			Assert.Equal("Build is hidden", play.Run("show Build").Trim());
			play.Run("click CancelBuild");
			Build(play, ItemType.Bench1, 0);
			// Bench2 at x 0 would land on the bench just built, so it is refused too, and only one
			// Bench1 is saved.
			Use(play, ItemType.Bench2);
			Assert.Same(cr.Of, Mark(cr));
			Assert.Equal("Build is hidden\nCancelBuild is hidden", play.Run("show Build", "show CancelBuild").Trim());
			Assert.Single(BuildSaver.Instance.builds, b => b.it == ItemType.Bench1);
		}
	}

	[Fact]
	public void HarvestedResourcesStayGoneUntilTheWorldIsRestarted()
	{
		using (Play first = new Play())
		{
			first.Begin();
			string[] spawns = { "SpawnTree", "SpawnRock", "SpawnBush", "SpawnFlower" };
			// ResetResources first puts one child under each spawn point, so the test starts from
			// a known state.
			first.Run("click OpenRestartWorld", "click ResetResources");
			Assert.All(spawns, s => Assert.Equal(1, first.Named(s).transform.childCount));
			first.Run("goto 30 1 99.5", "click Loot", "wait 3");
			Assert.Equal(0, first.Named("SpawnBush").transform.childCount);
			// Looting the bush at x 30 empties its spawn point and writes 0 under its PlayerPrefs
			// key; 1 to 3 berries are gained.
			Assert.Equal(0, PlayerPrefs.GetInt("SpawnBush"));
			Assert.InRange(Count(ItemType.Berries), 1, 3);
			first.Quit();

			using (Play second = new Play(first.SaveFolder))
			{
				second.Begin();
				// The order is tree, rock, bush, flower: after the restart only the bush spot is
				// still empty, as read back from PlayerPrefs.
				Assert.Equal(new[] { 1, 1, 0, 1 }, spawns.Select(s => second.Named(s).transform.childCount));
				string shown = second.Run("click OpenRestartWorld", "show ScreenGameGUI", "click ResetResources");
				// The game GUI is hidden while the restart dialog is open. Resetting refills all
				// four spots, writes 1 back, shows the GUI again and sets the time scale back to
				// 1.
				Assert.Contains("ScreenGameGUI is hidden", shown);
				Assert.All(spawns, s => Assert.Equal(1, second.Named(s).transform.childCount));
				Assert.Equal(1, PlayerPrefs.GetInt("SpawnBush"));
				Assert.True(second.Named("ScreenGameGUI").activeSelf);
				Assert.Equal(1, Time.timeScale);
			}
		}
	}

	[Fact]
	public void TheGeneratorFillsItsLootEverySpawntimeUpToTheLimiter()
	{
		using (Play play = new Play())
		{
			play.Begin();
			LootItem loot = play.Named("BerryGenerator").GetComponent<LootItem>();
			Assert.Empty(loot.loot);
			play.Run("wait 4.5");
			// minCount holds how many berries the loot gives: one after 4.5 seconds, and three,
			// the limiter, after 15 more.
			Assert.Equal(1, loot.loot.Single().minCount);
			play.Run("wait 15");
			Assert.Equal(3, loot.loot.Single().minCount);
			string shown = play.Run("goto 45 1 99.5", "click Loot", "wait 3", "show LootJournal");
			Assert.Contains("Berries +3", shown);
			Assert.Equal(3, Count(ItemType.Berries));
		}
	}
}
