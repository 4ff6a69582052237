/*
 * Builds the menu scene's objects and wires each button, mostly as two calls on one click: an
 * analytics event through FlurryManager, then the real action on MenuManager, AnalyticsDemo_Menu
 * or another script. The Start button is also handed to EXLLoader. The status screen's
 * RestartButton gets its panel, text and book id by field name.
 */
using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// The menu scene (build index 0) as the Unity scene holds it: the main menu's buttons, the options
/// popup with the settings menu, the loading-data panel, the data-status screen, and the roots that
/// the scripts keep across scenes (EXLLoader, FlurryManager, OneAudience).
/// </summary>
static class MenuScene
{
	/// Placeholder address of the game's pages.
	const string Site = "https://example.com/survival-craft/";

	public static void Build()
	{
		GameObject canvas = Obj("Canvas");
		Add<Canvas>(canvas);
		GameObject menu = Obj("Menu", canvas);
		MenuManager manager = Add<MenuManager>(menu);
		AnalyticsDemo_Menu demo = Add<AnalyticsDemo_Menu>(menu);
		FlurryManager flurry = Add<FlurryManager>(Obj("FlurryManager"));

		// Start first sends its event text through pSetEventStr, then loads the "game" level
		// through a second listener.
		Button start = Captioned(menu, "Start", flurry, "pSetEventStr", "Tap Play Game MM");
		Wire(start.onClick, manager, "LoadLevel", "game");
		Captioned(menu, "Play", demo, "StartGame");
		Captioned(menu, "Next", Add<SceneSwaper>(menu), "NextScene");
		Captioned(menu, "Options", demo, "Options");
		// Each triple is a caption, an event text and a page suffix; for example, Rate sends "Tap
		// Rate App MM" and opens Site followed by "rate".
		foreach (string[] page in new[] { new[] { "Rate", "Tap Rate App MM", "rate" }, new[] { "MoreGames", "Tap More Games MM", "more-games" },
			new[] { "YouTube", "Tap YouTube MM", "youtube" }, new[] { "Crosspromo", "Tap Crosspromo MM", "crosspromo" },
			new[] { "PrivacyPolicy", "Tap Privacy Policy MM", "privacy" } })
			Wire(Captioned(menu, page[0], flurry, "pSetEventStr", page[1]).onClick, manager, "OpenGameURL", Site + page[2]);
		Button push = Captioned(menu, "PushEvent");
		// The DebugInvokeEvent sits on the PushEvent button itself, and the button's click calls
		// its PushEvent.
		Wire(push.onClick, Add<DebugInvokeEvent>(push.gameObject), "PushEvent");

		GameObject options = Hidden("OptionsPopup", canvas);
		demo.popupOptions = options;
		Label(options, "Title", "Options");
		// Closing calls the same Options method as the menu's Options button.
		Captioned(options, "CloseOptions", demo, "Options");
		GameObject settings = Obj("Settings", options);
		Captioned(settings, "ClearProgress", Add<SettingsMenu>(settings), "ClearPrefs");

		GameObject loading = Hidden("LoadingDataPanel", canvas);
		Label(loading, "Text", "Loading data...");
		Add<EXLLoader>(Obj("EXLLoader"), l => { l.startGame = start; Set(l, "loadingDataPanel", loading); });

		GameObject status = Hidden("DataStatusScreen", canvas);
		Captioned(menu, "DataStatus", status, "SetActive", true);
		GameObject statusLoading = Hidden("DataLoading", status);
		Label(statusLoading, "Text", "Loading...");
		// Set returns its target, so the three calls chain to set loadingPanel, charText and
		// bookId on one RestartButton.
		RestartButton restart = Add<RestartButton>(status, r => Set(Set(Set(r, "loadingPanel", statusLoading), "charText", Label(status, "Status")), "bookId", "Book"));
		Captioned(status, "Restart", restart, "Restart");

		GameObject oneAudience = Obj("OneAudience");
		Add<OneAudienceUnity>(oneAudience);
		Add<OneAudienceStart>(oneAudience);
	}
}
