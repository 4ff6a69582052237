using UnityEngine;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// Saving and leaving: the pause button and window (resume, main menu, replay) with their taps
/// through FlurryManager, the lose screen's revive, restart and exit buttons, and a fog-of-war mask
/// that the save keeps.
/// </summary>
static partial class GameScene
{
	static partial void Saving()
	{
		GameController c = Controller;
		FlurryManager flurry = Add<FlurryManager>(Obj("FlurryManager"));
		GameObject window = Hidden("PauseWindow", Gui);
		Button b = Tapped(Playing, "Pause", flurry, "Tap Pause");
		Wire(b.onClick, c, "SetPause", true);
		Wire(b.onClick, Playing, "SetActive", false);
		Wire(b.onClick, window, "SetActive", true);
		b = Tapped(window, "Resume", flurry, "Tap Resume PW");
		Wire(b.onClick, c, "SetPause", false);
		Wire(b.onClick, window, "SetActive", false);
		Wire(b.onClick, Playing, "SetActive", true);
		Wire(Tapped(window, "MainMenu", flurry, "Tap Main Menu PW").onClick, c, "LoadMenu");
		Wire(Tapped(window, "Replay", flurry, "Tap Replay PW").onClick, c, "PrepareToReplay");

		Label(c.ScreenLose, "Title", "You died");
		Wire(Tapped(c.ScreenLose, "Revive").onClick, c, "RecurrectPlayer");
		Wire(Tapped(c.ScreenLose, "ToMenu").onClick, c, "PrepareToMenu");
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

	/// A button captioned with its name; a tap string first goes to FlurryManager.
	static Button Tapped(GameObject parent, string name, FlurryManager flurry = null, string tap = null)
	{
		Button b = Button(parent, name, flurry, "pSetEventStr", tap);
		Label(b.gameObject, "Caption", name);
		return b;
	}
}
