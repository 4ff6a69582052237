using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// The game scene (build index 1) as the Unity scene holds it. Build lays down the base: the
/// controllers, the player, the HUD, the inventory panels and the item catalogue. A later area adds
/// its objects in a partial file of its own, called from Build before the catalogue is handed
/// over, and hooks onto the fields below.
/// </summary>
static partial class GameScene
{
	public static GameController Controller;
	public static PlayerData Data;
	public static ItemsSetup Catalogue;
	public static SkillController SkillControl;
	public static GameObject Player, Eyes, Canvas, Gui, Playing;

	public static void Build()
	{
		Items.Reset();
		Controllers();
		PlayerObject();
		Hud();
		Inventory();
		Items.Base();
		Saving();
		Survival();
		Looting();
		Crafting();
		Combat();
		Market();
		Building();
		Travel();
		Helpers();
		Items.Fill(Catalogue);
	}

	static partial void Saving();
	static partial void Survival();
	static partial void Looting();
	static partial void Crafting();
	static partial void Market();
	static partial void Combat();
	static partial void Building();
	static partial void Travel();
	static partial void Helpers();

	/// The scene's controllers, made first so that they are awake before the GUI asks them.
	static void Controllers()
	{
		Catalogue = Add<ItemsSetup>(Obj("ItemsSetup"));
		GameObject go = Obj("GameController");
		GameSaver saver = Add<GameSaver>(go, s => s.isSaving = true);
		Data = Add<PlayerData>(go, d =>
		{
			d.healthMax = d.energyMax = d.maxEnergyMax = d.fulnessMax = d.oxygenMax = d.waterMax = 100;
			d.maxEnergyRegenPerSecond = -0.1f;
			d.maxEnergyText = "I am tired";
			d.warmColdText = "I am cold";
			d.warmWarmText = "I am hot";
		});
		Controller = Add<GameController>(go, g => { g.saver = saver; g.playerData = Data; });
		Controller.clothController = Add<ClothController>(Obj("ClothController"));
		Controller.missionController = Add<MissionController>(Obj("MissionController"));
		SkillControl = Add<SkillController>(Obj("SkillController"));
		Controller.buildsaver = Add<BuildSaver>(Obj("BuildSaver"));
		GameObject sun = Obj("DayNightSurvival", null, 0, 100, 0);
		Controller.daynight = Add<DayNightSurvival>(sun, d =>
		{
			d.sun = Add<Light>(sun);
			d.skybox = Asset<Material>("Skybox");
			d.speed = 0.25f;
			d.updateTimeEvery = 1;
			d.startFogCurve = new AnimationCurve(new Vector2(0, 60), new Vector2(1, 10));
			d.endFogCurve = new AnimationCurve(new Vector2(0, 300), new Vector2(1, 60));
		});
		Add<AudioSource>(Obj("sndDie"), a => a.clip = Asset<AudioClip>("Die"));
		GameObject sounds = Obj("Sounds");
		GameController c = Controller;
		c.soundEat = Sound(sounds, "Eat");
		c.soundWoodCut = Sound(sounds, "WoodCut");
		c.soundStoneCut = Sound(sounds, "StoneCut");
		c.soundFry = Sound(sounds, "Fry");
		c.soundRadiation = Sound(sounds, "Radiation");
		c.soundMain = Sound(sounds, "Main");
		c.soundMenu = Sound(sounds, "Menu");
		c.soundStep = Sound(sounds, "Step");
	}

	static AudioSource Sound(GameObject parent, string name)
	{
		return Add<AudioSource>(Obj(name, parent), a => a.clip = Asset<AudioClip>(name));
	}

	/// A stat bar: its fill image and the value it shows.
	static StatBar Bar(GameObject parent, string name, bool inPercent = true)
	{
		GameObject go = Obj(name, parent);
		return Add<StatBar>(go, b =>
		{
			b.indicatorImage = Picture(go, "Fill");
			b.textIndicator = Label(go, "Value");
			b.inPercent = inPercent;
		});
	}

	/// Wires the button to pause the game and show the window instead of the playing panel, or, for
	/// a closing button, to hide the window, show the playing panel and resume.
	static Button Switch(Button button, GameObject window, bool open)
	{
		Wire(button.onClick, Controller, "SetPause", open);
		Wire(button.onClick, open ? Playing : window, "SetActive", false);
		Wire(button.onClick, open ? window : Playing, "SetActive", true);
		return button;
	}

	/// A hidden tap button on the playing panel (captioned if a caption is given), shown by a ButtonTrigger.
	static EventTrigger Tap(string name, string caption = null)
	{
		GameObject go = Hidden(name, Playing);
		Add<Image>(go);
		if (caption != null) Label(go, "Caption", caption);
		return Add<EventTrigger>(go, e => e.triggers.Add(new EventTrigger.Entry()));
	}

	/// A trigger box on the object that shows the button while the player is inside.
	static ButtonTrigger TapZone(GameObject zone, EventTrigger button, float size)
	{
		Trigger(zone, size, size, size);
		return Add<ButtonTrigger>(zone, t => { t.mask = LayerMask.FromInt(1 << Player.layer); t.button = button; });
	}
}
