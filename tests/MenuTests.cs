using System;
using System.IO;
using System.Linq;
using AnalyticsPack;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;

/// <summary>
/// The menu scene's jobs, each from the menu as the example starts it.
/// </summary>
public class MenuTests
{
	/// Runs with a setting of the test's own, then puts the old value back.
	static void With(string setting, string value, Action run)
	{
		string old = Environment.GetEnvironmentVariable(setting);
		Environment.SetEnvironmentVariable(setting, value);
		try { run(); }
		finally { Environment.SetEnvironmentVariable(setting, old); }
	}

	static string TempFolder()
	{
		return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "menu-test-" + Guid.NewGuid().ToString("N"))).FullName;
	}

	[Fact]
	public void BookLoadsAndUnlocksStartUnlessItCannotBeRead()
	{
		using (Play play = new Play())
		{
			Assert.Contains("EXoLoaderController: book Book read, 4 sheets", play.Output.ToString());
			Assert.True(play.Named("Start").GetComponent<Button>().interactable);
			Assert.False(play.Named("LoadingDataPanel").activeSelf);
			play.Run("click Start", "wait 0.1");
			FirstPersonController player = play.Find<FirstPersonController>();
			Assert.Equal(new[] { 7f, 8f }, new[] { player.m_JumpSpeed, player.m_RunSpeed });
			Assert.Equal(new[] { 3, 4, 2 }, new[] { "treeH", "rockH", "leafH" }.Select(k => PlayerPrefs.GetInt(k)));
			Assert.Equal(new[] { 6, 3, 4, 5, 6 }, play.Find<MarketContainer>().list.Select(page => page.Count));
			Assert.Equal(new[] { 6, 8, 10, 15, 25 }, GameController.Instance.topsWoods);
			Assert.Equal(new[] { 5, 15, 20 }, GameController.Instance.topsStones);
			Assert.Equal(new[] { 5, 10 }, GameController.Instance.topsLeafs);
			Assert.Equal("", play.Exceptions);
		}
		With("GAME_BOOK_DIR", Path.Combine(Path.GetTempPath(), "no-book-" + Guid.NewGuid().ToString("N")), () =>
		{
			using Play play = new Play();
			string shown = play.Run("click Start", "show LoadingDataPanel");
			Assert.Contains("Start is not interactable", shown);
			Assert.Contains("\"Loading data...\"", shown);
			Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		});
	}

	[Fact]
	public void StartPlayAndNextLoadTheGameScene()
	{
		foreach (string button in new[] { "Start", "Play", "Next" })
		{
			using Play play = new Play();
			string log = play.Run("click " + button);
			Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
			Assert.Equal(button == "Next" ? 0 : 1, log.Split("Analytics event TapPlayGame menu=MainMenu").Length - 1);
		}
	}

	[Fact]
	public void OptionsPopupOpensClosesAndSwitchesTheMenu()
	{
		using Play play = new Play();
		Assert.Contains("Analytics event Settings menu=MainMenu", play.Run("click Options"));
		Assert.True(play.Named("OptionsPopup").activeSelf);
		Assert.Equal(Menu.SettingsWindow, Analytics.Instance.currentMenu);
		Assert.Contains("Analytics event Settings menu=SettingsWindow", play.Run("click CloseOptions"));
		Assert.False(play.Named("OptionsPopup").activeSelf);
		Assert.Equal(Menu.MainMenu, Analytics.Instance.currentMenu);
	}

	[Fact]
	public void ClearingProgressDropsTheSaveSoTheNextStartIsNew()
	{
		string folder = TempFolder();
		using (Play play = new Play(folder)) play.Run("click Start", "wait 0.1");
		using (Play play = new Play(folder))
		{
			Assert.True(PlayerPrefs.HasKey("gameStart"));
			play.Run("click Options", "click ClearProgress");
			Assert.Equal("i\tt\t1", File.ReadAllText(Path.Combine(folder, "PlayerPrefs.txt")).Trim('\uFEFF', '\n'));
			Assert.Contains("SAVE ALL", play.Run("click CloseOptions", "click Start"));
			Assert.Equal(1, PlayerPrefs.GetInt("gameStart"));
		}
		Directory.Delete(folder, true);
	}

	[Fact]
	public void PageButtonsOpenTheGamesPages()
	{
		using Play play = new Play();
		StringWriter console = new StringWriter();
		TextWriter stdout = System.Console.Out;
		System.Console.SetOut(console);
		try { Assert.Contains("Analytics event TapRateGame menu=MainMenu", play.Run("click Rate")); }
		finally { System.Console.SetOut(stdout); }
		Assert.Equal("OpenURL: https://example.com/survival-craft/rate", console.ToString().Trim());
	}

	[Fact]
	public void DataStatusWaitsForCrossPromoThenRestartReloadsTheMenu()
	{
		string promo = Path.Combine(TempFolder(), "crosspromo.txt");
		File.WriteAllText(promo, "more games\n");
		foreach (string file in new[] { null, promo })
			With("GAME_CROSSPROMO_FILE", file, () =>
			{
				using Play play = new Play();
				play.Host.Click("DataStatus");
				Assert.True(play.Named("DataLoading").activeInHierarchy);
				string shown = play.Run("wait 0.02", "show DataStatusScreen");
				Assert.Contains((file == null ? "Не загружены" : "\"Загрузка данных..\\nЗагружены") + " данные по Crosspromo и Youtube", shown);
				Assert.DoesNotContain("Loading...", shown);
				play.Run("click Restart");
				Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
				Assert.False(play.Named("DataStatusScreen").activeSelf);
			});
		Directory.Delete(Path.GetDirectoryName(promo), true);
	}

	[Fact]
	public void MenuTapsSendTheirAnalyticsEvents()
	{
		using Play play = new Play();
		string log = play.Run("click YouTube", "click MoreGames", "click Crosspromo", "click PrivacyPolicy", "click PushEvent", "click Options", "click PushEvent");
		foreach (string e in new[] { "TapYouTube menu=MainMenu", "TapMoreGames menu=MainMenu", "TapCrosspromo menu=MainMenu",
			"TapPrivacyPolicy menu=MainMenu", "TapPlayGame menu=MainMenu", "Settings menu=MainMenu", "TapPlayGame menu=SettingsWindow" })
			Assert.Contains("Analytics event " + e + "\n", log.Replace("\r", ""));
		log = play.Run("click Start", "wait 1", "click DemoRestart", "wait 1", "click DemoMainMenu", "wait 1");
		Assert.Contains("Analytics event TapRestart menu=GameWindow\n", log.Replace("\r", ""));
		Assert.Contains("Analytics event TapMainMenu menu=GameWindow\n", log.Replace("\r", ""));
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void TapStringsOutsideTheListSendNothingAndShopSwitchesTheMenu()
	{
		using Play play = new Play();
		FlurryManager flurry = play.Find<FlurryManager>();
		int from = play.Output.ToString().Length;
		flurry.pSetEventStr("Gold Earned Shop");
		flurry.pSetEventStr("tap play game mm");
		string log = play.Output.ToString().Substring(from);
		Assert.Contains("Нет события Gold Earned Shop", log);
		Assert.Contains("Нет события tap play game mm", log);
		Assert.DoesNotContain("Analytics event", log);
		flurry.pSetEventStr("Shop");
		Assert.Equal(Menu.ShopWindow, Analytics.Instance.currentMenu);
		Assert.False(AdManager.Instance.m_IntervalRunning);
		flurry.pSetEventStr("Tap Resume Shop");
		Assert.Equal(Menu.ShopWindow, Analytics.Instance.currentMenu);
		flurry.pSetEventStr("Close Shop");
		Assert.Equal(Menu.GameWindow, Analytics.Instance.currentMenu);
		Assert.True(AdManager.Instance.m_IntervalRunning);
	}

	[Fact]
	public void OneAudienceStartsOnlyWithAKeyOnceTheAgeGateAllows()
	{
		using (Play play = new Play())
		{
			Assert.False(MessageBroker.Raise("StartAgeDependentPlugins"));
			Assert.Null(play.Find<OneAudienceUnity>().m_AppKey);
		}
		string keys = Path.Combine(TempFolder(), "keys.txt");
		File.WriteAllText(keys, "qJTwj755b1637PYwjAFq3903YzManpv=key-of-the-test\n");
		With("GAME_KEYS_FILE", keys, () =>
		{
			using Play play = new Play();
			Assert.Null(play.Find<OneAudienceUnity>().m_AppKey);
			Assert.True(MessageBroker.Raise("StartAgeDependentPlugins"));
			Assert.Equal("key-of-the-test", play.Find<OneAudienceUnity>().m_AppKey);
		});
		Directory.Delete(Path.GetDirectoryName(keys), true);
	}
}
