/*
 * Drives the menu scene through a Play host and checks each menu job: the book load that gates
 * Start and fills the market, prices and player speeds; the scene loads from Start, Play and Next;
 * the options popup and clearing progress; the page buttons; the data status screen; analytics
 * taps; and the age-gated plugin key. Every test makes a fresh Play in a using block, so the scene
 * and its save folder end with the test. Clicks, waits and shows are text commands passed to Run,
 * and the assertions search the text that Run returns. Play.With wraps a test body with a named
 * setting given a value.
 */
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
	[Fact]
	public void BookLoadsUnlocksStartAndFillsTheGameOnEachLoadUnlessItCannotBeRead()
	{
		using (Play play = new Play())
		{
			// The book is read while the menu starts, before any click, so its log line is already
			// in Output, Start is enabled and the loading panel is hidden.
			Assert.Contains("EXoLoaderController: book Book read, 4 sheets", play.Output.ToString());
			Assert.True(play.Named("Start").GetComponent<Button>().interactable);
			Assert.False(play.Named("LoadingDataPanel").activeSelf);
			// The 0.1 s wait lets the game scene come up, so the player, the market and
			// GameController exist to be inspected.
			play.Run("click Start", "wait 0.1");
			FirstPersonController player = play.Find<FirstPersonController>();
			// These values come from the book's sheets and reach the player controller,
			// PlayerPrefs, the market pages and the GameController tops arrays.
			Assert.Equal(new[] { 7f, 8f }, new[] { player.m_JumpSpeed, player.m_RunSpeed });
			Assert.Equal(new[] { 3, 4, 2 }, new[] { "treeH", "rockH", "leafH" }.Select(k => PlayerPrefs.GetInt(k)));
			Assert.Equal(new[] { 6, 3, 4, 5, 6 }, play.Find<MarketContainer>().list.Select(page => page.Count));
			Assert.Equal(new[] { 6, 8, 10, 15, 25 }, GameController.Instance.topsWoods);
			Assert.Equal(new[] { 5, 15, 20 }, GameController.Instance.topsStones);
			Assert.Equal(new[] { 5, 10 }, GameController.Instance.topsLeafs);
			// Going back to the menu and pressing Start again reloads the book on the second load.
			play.Run("wait 1", "click Pause", "click MainMenu", "click Start", "wait 1");
			Assert.Equal(new[] { 6, 3, 4, 5, 6 }, play.Find<MarketContainer>().list.Select(page => page.Count));
			// The scene holds 24 MarketItem objects, which is 6+3+4+5+6, so the second load
			// replaces the items instead of adding a second set of 24.
			Assert.Equal(24, PlayerLoop.SceneObjects().Count(g => g.GetComponent<MarketItem>() != null));
		}
		// With GAME_BOOK_DIR set to null the book cannot be read: Start stays disabled, the
		// loading panel shows its text, and the click leaves scene 0 active.
		Play.With("GAME_BOOK_DIR", null, () =>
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
			// Splitting the log on the event text gives one more piece than there are events.
			// Start and Play each send TapPlayGame once, and Next sends none.
			Assert.Equal(button == "Next" ? 0 : 1, log.Split("Analytics event TapPlayGame menu=MainMenu").Length - 1);
		}
	}

	[Fact]
	public void OptionsPopupOpensClosesAndSwitchesTheMenu()
	{
		using Play play = new Play();
		// Opening Options logs its event with menu=MainMenu and then switches the current menu to
		// SettingsWindow.
		Assert.Contains("Analytics event Settings menu=MainMenu", play.Run("click Options"));
		Assert.True(play.Named("OptionsPopup").activeSelf);
		Assert.Equal(Menu.SettingsWindow, Analytics.Instance.currentMenu);
		// Closing logs the same event with the menu that was current at the tap, SettingsWindow,
		// and then switches back to MainMenu.
		Assert.Contains("Analytics event Settings menu=SettingsWindow", play.Run("click CloseOptions"));
		Assert.False(play.Named("OptionsPopup").activeSelf);
		Assert.Equal(Menu.MainMenu, Analytics.Instance.currentMenu);
	}

	[Fact]
	public void ClearingProgressDropsTheSaveSoTheNextStartIsNew()
	{
		using (Play first = new Play())
		{
			// A started game writes a save, so the second Play on the same SaveFolder has progress
			// to clear.
			first.Run("click Start", "wait 0.1");
			first.Quit();
			using (Play play = new Play(first.SaveFolder))
			{
				play.Run("click Options", "click ClearProgress");
				// After ClearProgress the prefs file holds only the single entry shown. A BOM and
				// newlines are trimmed so the comparison does not depend on them.
				Assert.Equal("i\tt\t1", File.ReadAllText(Path.Combine(first.SaveFolder, "PlayerPrefs.txt")).Trim('\uFEFF', '\n'));
				// The next Start logs SAVE ALL, the sign that it begins and saves a new game.
				Assert.Contains("SAVE ALL", play.Run("click CloseOptions", "click Start"));
			}
		}
	}

	[Fact]
	public void PageButtonsOpenTheGamesPages()
	{
		using Play play = new Play();
		// The rate page is opened by writing an OpenURL line to the console. Console.Out is
		// redirected to capture that line and restored in finally, so a failing assert never
		// leaves the console redirected.
		StringWriter console = new StringWriter();
		TextWriter stdout = System.Console.Out;
		System.Console.SetOut(console);
		try { Assert.Contains("Analytics event TapRateGame menu=MainMenu", play.Run("click Rate")); }
		finally { System.Console.SetOut(stdout); }
		Assert.Equal("OpenURL: https://example.com/survival-craft/rate", console.ToString().Trim());
	}

	[Fact]
	public void DataStatusWaitsForCrossPromoAndTheBookThenRestartReloadsTheMenu()
	{
		// The body runs twice, once with no cross-promo file and once with a file that has
		// content; only the cross-promo part of the status text differs between the two runs.
		foreach (string promo in new[] { null, "more games\n" })
			Play.With("GAME_CROSSPROMO_FILE", promo, () =>
			{
				using Play play = new Play();
				// Host.Click lets no time pass, so the loading indicator must already be visible
				// straight after the press.
				play.Host.Click("DataStatus");
				Assert.True(play.Named("DataLoading").activeInHierarchy);
				// After 0.02 s the status screen shows its final text and the placeholder is gone.
				string shown = play.Run("wait 0.02", "show DataStatusScreen");
				Assert.Contains((promo == null ? "Не загружены" : "\"Загрузка данных..\\nЗагружены") + " данные по Crosspromo и Youtube\\nОблако доступно\\nДанных нет", shown);
				Assert.DoesNotContain("Loading...", shown);
				// Restart reloads the menu scene with the status screen closed.
				play.Run("click Restart");
				Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
				Assert.False(play.Named("DataStatusScreen").activeSelf);
			});
	}

	[Fact]
	public void MenuTapsSendTheirAnalyticsEvents()
	{
		using Play play = new Play();
		// PushEvent reports TapPlayGame under whichever menu is current, so the press after
		// Options reports SettingsWindow.
		string log = play.Run("click YouTube", "click MoreGames", "click Crosspromo", "click PrivacyPolicy", "click PushEvent", "click Options", "click PushEvent");
		foreach (string e in new[] { "TapYouTube menu=MainMenu", "TapMoreGames menu=MainMenu", "TapCrosspromo menu=MainMenu",
			"TapPrivacyPolicy menu=MainMenu", "TapPlayGame menu=MainMenu", "Settings menu=MainMenu", "TapPlayGame menu=SettingsWindow" })
			Assert.Contains("Analytics event " + e + "\n", log.Replace("\r", ""));
		// The in-game Demo buttons report GameWindow, and DemoMainMenu ends back on scene 0.
		log = play.Run("click Start", "wait 1", "click DemoRestart", "wait 1", "click DemoMainMenu", "wait 1");
		Assert.Contains("Analytics event TapRestart menu=GameWindow\n", log.Replace("\r", ""));
		Assert.Contains("Analytics event TapMainMenu menu=GameWindow\n", log.Replace("\r", ""));
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void ATapStringOutsideTheListLogsItsErrorAndSendsNothing()
	{
		using Play play = new Play();
		// The length of Output is noted first, so only the log written by this single call is
		// examined.
		int from = play.Output.ToString().Length;
		// A string that is not in the event list logs an error naming it and sends no analytics
		// event.
		play.Find<FlurryManager>().pSetEventStr("Gold Earned Shop");
		string log = play.Output.ToString().Substring(from);
		Assert.Contains("Нет события Gold Earned Shop", log);
		Assert.DoesNotContain("Analytics event", log);
	}

	[Fact]
	public void OneAudienceStartsOnlyWithAKeyOnceTheAgeGateAllows()
	{
		using (Play play = new Play())
		{
			// Without a keys file, raising the message returns false and no app key is set.
			Assert.False(MessageBroker.Raise("StartAgeDependentPlugins"));
			Assert.Null(play.Find<OneAudienceUnity>().m_AppKey);
		}
		// With a keys file the key is not applied at start. Only raising StartAgeDependentPlugins,
		// which here returns true, sets m_AppKey to the key the file gives.
		Play.With("GAME_KEYS_FILE", "qJTwj755b1637PYwjAFq3903YzManpv=key-of-the-test\n", () =>
		{
			using Play play = new Play();
			Assert.Null(play.Find<OneAudienceUnity>().m_AppKey);
			Assert.True(MessageBroker.Raise("StartAgeDependentPlugins"));
			Assert.Equal("key-of-the-test", play.Find<OneAudienceUnity>().m_AppKey);
		});
	}
}
