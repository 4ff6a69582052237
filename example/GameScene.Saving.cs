using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// Saving and leaving: the pause button and window (resume, main menu, replay) with their taps
/// through FlurryManager (which the market's buttons share), the analytics demo's main menu and
/// restart buttons, and the lose screen's revive, restart and exit buttons.
/// </summary>
static partial class GameScene
{
	public static FlurryManager Flurry;

	static partial void Saving()
	{
		GameController c = Controller;
		Flurry = Add<FlurryManager>(Obj("FlurryManager"));
		GameObject window = Hidden("PauseWindow", Gui);
		Switch(Captioned(Playing, "Pause", Flurry, "pSetEventStr", "Tap Pause"), window, true);
		Switch(Captioned(window, "Resume", Flurry, "pSetEventStr", "Tap Resume PW"), window, false);
		Wire(Captioned(window, "MainMenu", Flurry, "pSetEventStr", "Tap Main Menu PW").onClick, c, "LoadMenu");
		Wire(Captioned(window, "Replay", Flurry, "pSetEventStr", "Tap Replay PW").onClick, c, "PrepareToReplay");

		AnalyticsDemo_Game demo = Add<AnalyticsDemo_Game>(Obj("AnalyticsDemo", Playing));
		Captioned(demo.gameObject, "DemoMainMenu", demo, "MainMenu");
		Captioned(demo.gameObject, "DemoRestart", demo, "Restart");

		Label(c.ScreenLose, "Title", "You died");
		Captioned(c.ScreenLose, "Revive", c, "RecurrectPlayer");
		Captioned(c.ScreenLose, "ToMenu", c, "PrepareToMenu");
		c.freeRestart = Captioned(c.ScreenLose, "FreeRestart", c.saver, "Reload", caption: "Restart").gameObject;
		Button b = Captioned(c.ScreenLose, "Reward2", c, "RestartWithAds", caption: "Restart with ads");
		Wire(b.onClick, c.saver, "Reload");
		c.reward2 = b.gameObject;
	}
}
