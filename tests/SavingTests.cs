using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Saving and leaving: autosave, back to menu, replay, reload, revive after death and the fog of
/// war that the save keeps.
/// </summary>
public class SavingTests
{
	/// Walks into the damage zone and stays until the lose screen shows.
	static void Die(Play play)
	{
		Vector3 p = play.Find<PeriodicAttackZone>().transform.position;
		play.Run(FormattableString.Invariant($"goto {p.x} {p.y} {p.z}"));
		for (int i = 0; i < 60 && !play.Named("ScreenLose").activeSelf; i++) play.Run("wait 1");
		Assert.True(play.Named("ScreenLose").activeSelf);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void AutosaveSavesEverySaveEverySecondsAndNotWhilePaused()
	{
		using (Play play = new Play())
		{
			string paused = play.Run("click Start", "wait 1", "click Pause", "wait 200");
			Assert.DoesNotContain("AutoSaving...", paused);
			Assert.False(PlayerPrefs.HasKey("currentNum"));
			string log = play.Run("click Resume", "goto 20 1 30", "wait 179", "show SavingBar");
			Assert.Equal(2, log.Split("AutoSaving...\nSAVE ALL").Length);
			Assert.Contains("SavingBar:\n  Fill: fill 0.0", log);
			Assert.Equal(20, PlayerPrefs.GetInt("PPX"));
			Assert.Equal(0, PlayerPrefs.GetInt("currentNum", -1));
			Assert.Contains("SavingBar is hidden", play.Run("wait 1", "show SavingBar"));
			Assert.Equal("", play.Exceptions);
		}
	}

	[Fact]
	public void MainMenuKeepsTheSaveAndExitAfterDeathWipesItAfterAPause()
	{
		using (Play play = new Play())
		{
			string log = play.Run("click Start", "wait 1", "click Pause", "click MainMenu");
			Assert.Contains("Analytics event TapMainMenu menu=PauseWindow", log);
			Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
			Assert.Equal(1, Time.timeScale);
			Assert.Equal(300, PlayerPrefs.GetInt("money"));
			Assert.Equal(1, PlayerPrefs.GetInt("ADS_EXITTOMENU"));
			Assert.Equal(1, PlayerPrefs.GetInt("gameStart"));

			play.Run("click Start", "wait 1");
			Assert.True(File.Exists(Path.Combine(play.SaveFolder, "fogOfWar")));
			Die(play);
			play.Run("click ScreenLose/ToMenu", "wait 0.6");
			Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
			Assert.False(PlayerPrefs.HasKey("gameStart"));
			Assert.False(File.Exists(Path.Combine(play.SaveFolder, "fogOfWar")));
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
			play.Run("click Start", "wait 1");
			play.Find<GameSaver>().saveEvery = 5;
			play.Find<GameController>().LootTheItem(ItemType.Wood, 7);
			play.Run("wait 5");
			Assert.Equal(7, PlayerPrefs.GetInt("item" + (int)ItemType.Wood));
			string log = play.Run("click Pause", "click Replay", "wait 0.6");
			Assert.Contains("Analytics event TapRestart menu=PauseWindow", log);
			Assert.DoesNotContain("LOAD ALL", log);
			Assert.Contains("LOAD ALL\nSAVE ALL", play.Run("wait 0.2"));
			Assert.False(InventoryBackpack.Instance.HaveItem(ItemType.Wood));
			Assert.Equal(1000, InventoryBackpack.Instance.GetItemCount(ItemType.Bookcase1));
			Assert.Equal(1, Time.timeScale);
			Assert.Equal("", play.Exceptions);
		}
	}

	[Fact]
	public void RestartWithAdsReloadsTheSaveAndTheNextStartClearsTheFlag()
	{
		using (Play play = new Play())
		{
			play.Run("click Start", "wait 1");
			GameController before = play.Find<GameController>();
			Die(play);
			Assert.Contains("Reward2/Caption: \"Restart with ads\"", play.Run("show ScreenLose"));
			play.Host.Click("ScreenLose/Restart with ads");
			Assert.Equal(1, PlayerPrefs.GetInt("ADSonStart"));
			Assert.Contains("LOAD ALL", play.Run("wait 0.1"));
			Assert.False(PlayerPrefs.HasKey("ADSonStart"));
			Assert.NotSame(before, play.Find<GameController>());
			Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
			Assert.Equal(1, Time.timeScale);
			Assert.Equal(play.Find<PlayerData>().healthMax, play.Find<PlayerData>().healthCurrent);
			Assert.False(play.Named("ScreenLose").activeSelf);
			Assert.Equal("", play.Exceptions);
		}
	}

	[Fact]
	public void WithoutRewardAdsTheLoseScreenOffersAFreeRestart()
	{
		string ads = Path.GetTempFileName(), old = Environment.GetEnvironmentVariable("GAME_ADS_FILE");
		File.WriteAllText(ads, "ads=0\n");
		Environment.SetEnvironmentVariable("GAME_ADS_FILE", ads);
		try
		{
			using (Play play = new Play())
			{
				play.Run("click Start", "wait 1");
				Die(play);
				string shown = play.Run("show ScreenLose", "click ScreenLose/Restart with ads", "click ScreenLose/Restart", "wait 0.1");
				Assert.Contains("FreeRestart/Caption: \"Restart\"", shown);
				Assert.Contains("ScreenLose/Restart with ads is hidden", shown);
				Assert.Contains("LOAD ALL", shown);
				Assert.False(play.Named("ScreenLose").activeSelf);
				Assert.Equal(1, Time.timeScale);
			}
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_ADS_FILE", old);
			File.Delete(ads);
		}
	}

	[Fact]
	public void ReviveRefillsEveryStatAndGivesControlBack()
	{
		using (Play play = new Play())
		{
			play.Run("click Start", "wait 1");
			PlayerData d = play.Find<PlayerData>();
			d.ChangeFulness(-60);
			d.ChangeEnergy(-50);
			d.waterCurrent = d.oxygenCurrent = 10;
			Die(play);
			Assert.False(play.Find<PlayerController>().isActive);
			Assert.False(play.Named("Joy").GetComponent<Canvas>().enabled);
			play.Host.Click("ScreenLose/Revive");
			Assert.Equal(new[] { d.healthMax, d.energyMax, d.maxEnergyMax, d.fulnessMax, d.waterMax, d.oxygenMax },
				new[] { d.healthCurrent, d.energyCurrent, d.maxEnergyCurrent, d.fulnessCurrent, d.waterCurrent, d.oxygenCurrent });
			play.Run("wait 0.1");
			Assert.False(play.Named("ScreenLose").activeSelf);
			Assert.True(play.Find<PlayerController>().isActive);
			Assert.True(play.Named("Joy").GetComponent<Canvas>().enabled);
			Assert.Equal(1, Time.timeScale);
			Assert.Equal("", play.Exceptions);
		}
	}

	[Fact]
	public void TheFogMaskIsSavedLoadedOnTheNextRunAndWipedByReplay()
	{
		using (Play first = new Play())
		{
			first.Run("click Start", "wait 1");
			float fresh = first.Find<FogOfWar>().fillValue;
			Assert.True(fresh > 0);
			first.Find<GameSaver>().saveEvery = 10;
			first.Run("goto -150 1 60", "wait 10");
			float explored = first.Find<FogOfWar>().fillValue;
			Assert.True(explored > fresh);
			first.Quit();

			using (Play second = new Play(first.SaveFolder))
			{
				second.Run("click Start", "wait 1");
				Assert.Equal(explored, second.Find<FogOfWar>().fillValue);
				second.Run("click Pause", "click Replay", "wait 1");
				Assert.Equal(fresh, second.Find<FogOfWar>().fillValue);
				Assert.Equal("", second.Exceptions);
			}
		}
	}
}
