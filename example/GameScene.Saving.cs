using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// Saving and leaving: the pause button and window (resume, main menu, replay) with their taps
/// through FlurryManager, the analytics demo's main menu and restart buttons, the lose screen's revive, restart and exit buttons, and a fog-of-war mask
/// that the save keeps.
/// </summary>
static partial class GameScene
{
	static partial void Saving()
	{
		GameController c = Controller;
		FlurryManager flurry = Add<FlurryManager>(Obj("FlurryManager"));
		GameObject window = Hidden("PauseWindow", Gui);
		Button b = Captioned(Playing, "Pause", flurry, "pSetEventStr", "Tap Pause");
		Wire(b.onClick, c, "SetPause", true);
		Wire(b.onClick, Playing, "SetActive", false);
		Wire(b.onClick, window, "SetActive", true);
		b = Captioned(window, "Resume", flurry, "pSetEventStr", "Tap Resume PW");
		Wire(b.onClick, c, "SetPause", false);
		Wire(b.onClick, window, "SetActive", false);
		Wire(b.onClick, Playing, "SetActive", true);
		Wire(Captioned(window, "MainMenu", flurry, "pSetEventStr", "Tap Main Menu PW").onClick, c, "LoadMenu");
		Wire(Captioned(window, "Replay", flurry, "pSetEventStr", "Tap Replay PW").onClick, c, "PrepareToReplay");

		AnalyticsDemo_Game demo = Add<AnalyticsDemo_Game>(Obj("AnalyticsDemo", Playing));
		Captioned(demo.gameObject, "DemoMainMenu", demo, "MainMenu");
		Captioned(demo.gameObject, "DemoRestart", demo, "Restart");

		Label(c.ScreenLose, "Title", "You died");
		Wire(Captioned(c.ScreenLose, "Revive").onClick, c, "RecurrectPlayer");
		Wire(Captioned(c.ScreenLose, "ToMenu").onClick, c, "PrepareToMenu");
		Label(c.freeRestart, "Caption", "Restart");
		Wire(c.freeRestart.GetComponent<Button>().onClick, c.saver, "Reload");
		Label(c.reward2, "Caption", "Restart with ads");
		Wire(c.reward2.GetComponent<Button>().onClick, c, "RestartWithAds");
		Wire(c.reward2.GetComponent<Button>().onClick, c.saver, "Reload");

		GameObject fog = Obj("FogOfWar", Canvas);
		Add<FogOfWar>(fog, f =>
		{
			f.stats = Add<MapPointHolder>(Hidden("FogMap", fog));
			f.maskSprite = Picture(fog, "FogMask");
		});
	}
}
