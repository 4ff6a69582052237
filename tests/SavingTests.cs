/*
 * Plays the game scene and checks what the save keeps and when it is written: autosave timing and
 * pauses, leaving to the menu normally or after death, replay, restart with ads, revive, the
 * fog-of-war file, and a save that lists a destroyed animal. Tests that span two runs call Quit on
 * the first Play and open a second one on the same SaveFolder, so the second run loads what the
 * first wrote. Die is shared by the death tests and leaves the game with the lose screen up and
 * time scale at 0.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Saving and leaving: autosave, back to menu, replay, reload, revive after death and the fog of
/// war that the save keeps.
/// </summary>
public class SavingTests
{
	/// Walks into the damage zone at the last of its health and stays until the lose screen shows.
	static void Die(Play play)
	{
		// With health at 1, a single hit from the zone is enough to kill.
		play.Find<PlayerData>().healthCurrent = 1;
		play.Run(Play.Goto(play.Find<PeriodicAttackZone>().transform.position));
		// Polls in 0.1 s steps for at most 60 steps, 6 s in all. The assert that follows turns a
		// timeout into a clear failure.
		for (int i = 0; i < 60 && !play.Named("ScreenLose").activeSelf; i++) play.Run("wait 0.1");
		Assert.True(play.Named("ScreenLose").activeSelf);
		// A time scale of 0 is how the game freezes on death.
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void AutosaveSavesEverySaveEverySecondsAndNotWhilePaused()
	{
		using (Play play = new Play())
		{
			// Autosave is set to fire every 5 s for this test.
			play.Begin().saver.saveEvery = 5;
			// The 6 s pause is longer than saveEvery, yet no save runs and the currentNum key is
			// never written.
			string paused = play.Run("click Pause", "wait 6");
			Assert.DoesNotContain("AutoSaving...", paused);
			Assert.False(PlayerPrefs.HasKey("currentNum"));
			string log = play.Run("click Resume", "goto 20 1 30", "wait 4", "show SavingBar");
			// Split gives two pieces, so the log holds exactly one autosave followed by SAVE ALL.
			Assert.Equal(2, log.Split("AutoSaving...\nSAVE ALL").Length);
			Assert.Contains("SavingBar:\n  Fill: fill 0.0", log);
			// The saved X position is 20, taken from the goto.
			Assert.Equal(20, PlayerPrefs.GetInt("PPX"));
			Assert.Equal(0, PlayerPrefs.GetInt("currentNum", -1));
			// The saving bar shows at fill 0.0 right after the save and is hidden one second
			// later.
			Assert.Contains("SavingBar is hidden", play.Run("wait 1", "show SavingBar"));
		}
	}

	[Fact]
	public void MainMenuKeepsTheSaveAndExitAfterDeathWipesItAfterAPause()
	{
		using (Play play = new Play())
		{
			play.Begin();
			// Main menu from the pause window resets time scale to 1, keeps the save (money 300,
			// gameStart 1) and sets the ADS_EXITTOMENU flag.
			string log = play.Run("click Pause", "click MainMenu");
			Assert.Contains("Analytics event TapMainMenu menu=PauseWindow", log);
			Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
			Assert.Equal(1, Time.timeScale);
			Assert.Equal(300, PlayerPrefs.GetInt("money"));
			Assert.Equal(1, PlayerPrefs.GetInt("ADS_EXITTOMENU"));
			Assert.Equal(1, PlayerPrefs.GetInt("gameStart"));

			// Beginning again continues the kept save, and its fogOfWar file exists.
			play.Begin();
			Assert.True(File.Exists(Path.Combine(play.SaveFolder, "fogOfWar")));
			Die(play);
			// Within 0.6 s of ToMenu the game scene is still active, but gameStart and the fog
			// file are already gone.
			play.Run("click ScreenLose/ToMenu", "wait 0.6");
			Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
			Assert.False(PlayerPrefs.HasKey("gameStart"));
			Assert.False(File.Exists(Path.Combine(play.SaveFolder, "fogOfWar")));
			// 0.1 s later scene 0 is active, time scale is 1 and ADS_EXITTOMENU is cleared.
			play.Run("wait 0.1");
			Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
			Assert.Equal(1, Time.timeScale);
			Assert.False(PlayerPrefs.HasKey("ADS_EXITTOMENU"));
		}
	}

	[Fact]
	public void ReplayWipesTheSaveAndStartsANewGame()
	{
		using (Play play = new Play())
		{
			play.Begin().LootTheItem(ItemType.Wood, 7);
			play.Autosave();
			// Item counts are stored under "item" followed by the numeric ItemType.
			Assert.Equal(7, PlayerPrefs.GetInt("item" + (int)ItemType.Wood));
			// For 0.6 s after Replay nothing is loaded. In the next 0.2 s a new game loads and
			// saves, which drops the wood and gives back the starter stock of 1000 bookcases.
			string log = play.Run("click Pause", "click Replay", "wait 0.6");
			Assert.Contains("Analytics event TapRestart menu=PauseWindow", log);
			Assert.DoesNotContain("LOAD ALL", log);
			Assert.Contains("LOAD ALL\nSAVE ALL", play.Run("wait 0.2"));
			Assert.False(InventoryBackpack.Instance.HaveItem(ItemType.Wood));
			Assert.Equal(1000, Play.Count(ItemType.Bookcase1));
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void RestartWithAdsReloadsTheSaveAndTheNextStartClearsTheFlag()
	{
		using (Play play = new Play())
		{
			GameController before = play.Begin();
			Die(play);
			Assert.Contains("Reward2/Caption: \"Restart with ads\"", play.Run("show ScreenLose"));
			// Host.Click lets no time pass, so ADSonStart is 1 before any reload.
			play.Host.Click("ScreenLose/Restart with ads");
			Assert.Equal(1, PlayerPrefs.GetInt("ADSonStart"));
			// Within 0.1 s the scene reloads from the save and the flag is removed. A new
			// GameController instance shows the scene really reloaded.
			Assert.Contains("LOAD ALL", play.Run("wait 0.1"));
			Assert.False(PlayerPrefs.HasKey("ADSonStart"));
			Assert.NotSame(before, play.Find<GameController>());
			Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
			Assert.Equal(1, Time.timeScale);
			Assert.Equal(play.Find<PlayerData>().healthMax, play.Find<PlayerData>().healthCurrent);
			Assert.False(play.Named("ScreenLose").activeSelf);
		}
	}

	[Fact]
	public void ReviveRefillsEveryStatAndGivesControlBack()
	{
		using (Play play = new Play())
		{
			PlayerData d = play.Begin().playerData;
			// Fulness, energy, water and oxygen are lowered first, so the revive must refill every
			// one of them.
			d.ChangeFulness(-60);
			d.ChangeEnergy(-50);
			d.waterCurrent = d.oxygenCurrent = 10;
			Die(play);
			// Death takes control away: the player controller is inactive and the Joy canvas is
			// off.
			Assert.False(play.Find<PlayerController>().isActive);
			Assert.False(play.Named("Joy").GetComponent<Canvas>().enabled);
			play.Host.Click("ScreenLose/Revive");
			// Revive sets all six current values to their maximums during the click itself, before
			// any wait.
			Assert.Equal(new[] { d.healthMax, d.energyMax, d.maxEnergyMax, d.fulnessMax, d.waterMax, d.oxygenMax },
				new[] { d.healthCurrent, d.energyCurrent, d.maxEnergyCurrent, d.fulnessCurrent, d.waterCurrent, d.oxygenCurrent });
			// The lose screen closes and control returns on the next 0.1 s.
			play.Run("wait 0.1");
			Assert.False(play.Named("ScreenLose").activeSelf);
			Assert.True(play.Find<PlayerController>().isActive);
			Assert.True(play.Named("Joy").GetComponent<Canvas>().enabled);
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void TheFogMaskIsSavedLoadedOnTheNextRunAndWipedByReplay()
	{
		using (Play first = new Play())
		{
			first.Begin();
			float fresh = first.Find<FogOfWar>().fillValue;
			Assert.True(fresh > 0);
			// Walking to this spot for 5 s uncovers new fog, so fillValue grows above the fresh
			// value.
			first.Run("goto -150 1 60", "wait 5");
			first.Autosave();
			float explored = first.Find<FogOfWar>().fillValue;
			Assert.True(explored > fresh);
			first.Quit();

			using (Play second = new Play(first.SaveFolder))
			{
				second.Begin();
				// The second run restores exactly the explored fill value from the save.
				Assert.Equal(explored, second.Find<FogOfWar>().fillValue);
				second.Run("click Pause", "click Replay", "wait 1");
				// Replay brings back the fill value of a fresh game.
				Assert.Equal(fresh, second.Find<FogOfWar>().fillValue);
			}
		}
	}

	[Fact]
	public void ABoughtAnimalThatIsGoneIsLeftOutOfTheSaveAndTheSaveStillLoads()
	{
		using (Play first = new Play())
		{
			GameController gc = first.Begin();
			gc.LootTheItem(ItemType.Wood, 7);
			gc.LootTheItem(ItemType.Leaf, 10);
			// The wood and leaves are looted first, then the chicken is bought from the third
			// market page and becomes the only entry in botList.
			first.Run("click Shop", "click MarketTab3", "click MarketPage3/BotChicken/Select");
			UnityEngine.Object.Destroy(gc.saver.botList.Single().gameObject);
			// The short wait lets the Destroy take effect before the autosave.
			first.Run("wait 0.02");
			first.Autosave();
			first.Quit();

			using (Play second = new Play(first.SaveFolder))
			{
				// The destroyed animal is left out of the save, and the rest of the save still
				// loads: the tools, the axe in hand and the 7 wood.
				Assert.Empty(second.Begin().saver.botList);
				string log = second.Run("show InventoryHotPanel", "show Weapon");
				Assert.Contains("InventoryHotPanel:\n  Items/ItemPart(Clone): image Axe\n  Items/ItemPart(Clone): image PickAxe\n  Items/ItemPart(Clone): image Knife\n  Items/ItemPart(Clone): image FishingPole", log);
				Assert.Contains("Weapon:\n  image Axe", log);
				Assert.Equal(7, Play.Count(ItemType.Wood));
			}
		}
	}
}
