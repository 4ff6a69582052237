/*
 * Creates the game scene's helper objects through Kit and connects them to the GameController,
 * PlayerData and one another, mostly through button and event calls that name their methods as
 * strings, which the compiler does not check. It only adds to objects made earlier: it reads
 * Canvas, Playing, Player and Eyes and the controller's intro, tutor and inventory window, so it
 * has to run after Hud and PlayerObject have set them. Three local functions at the end build the
 * console's entries, and Action captures the controller held in c.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using static Kit;

/// <summary>
/// The helpers: the in-game console on the canvas (watching the player's stats, with buttons for
/// GameController's debug methods, so it belongs to this scene, not the menu), the intro with its
/// camera, pages and skip button (replayed by Help), the tutorial, a signpost at (-20, 1, 40) whose
/// context button points the way to a treasure, the sound manager, the confirm dialog, floated
/// lines and status icons, and the visual helpers: a muzzle flash, a hint and a loading line, decor
/// that the player's optimizer hides far away, and a world spawner of a swaying palm, scrolling
/// clouds and a firework.
/// </summary>
static partial class GameScene
{
	static partial void Helpers()
	{
		GameController c = Controller;
		PlayerData d = Data;
		Add<Console>(Obj("Console", Canvas), k =>
		{
			k.vSystems = new[] { Module(Console.SystemVariableType.FPS), Module(Console.SystemVariableType.TimeScale) };
			// The last Watch argument is the edit step, so health moves by 10 and money by 100
			// while the other two keep the default of 1. The money line reads the PlayerController
			// on Player, so PlayerObject must already have added it, or GetComponent gives null
			// and Watch throws.
			k.vListeners = new[]
			{
				Watch(d, "healthCurrent", Console.VariableType.Float, 10), Watch(Player.GetComponent<PlayerController>(), "money", Console.VariableType.Int, 100),
				Watch(d, "useFulness", Console.VariableType.Bool), Watch(d, "maxEnergyText", Console.VariableType.String),
			};
			// Each console button runs a GameController method by name; Say hello passes its text
			// as the argument and Level up passes none.
			k.vButtons = new[] { Action("Level up", "Debug_LevelUp"), Action("Say hello", "Debug_Print", "Hello from the console") };
			Set(k, "saveLogs", true);
		});

		GameObject intro = c.intro, cam = Obj("IntroCamera", intro);
		Add<Camera>(cam);
		Add<BlurOptimized>(cam);
		Add<Animator>(cam);
		string[] pages = { "Gather wood and stone", "Craft tools, build a shelter", "Eat, drink and sleep to survive" };
		IntroAndSkip skip = Add<IntroAndSkip>(intro, i =>
		{
			i.playIntro = Add<PlayIntro>(cam);
			i.gameController = c;
			// The array is sized from pages, and each slot is filled inside the Label call: page p
			// becomes a child named Page(p + 1), so the first line lands in Page1 with a Text
			// label holding it.
			i.objectsToSkip = new GameObject[pages.Length];
			for (int p = 0; p < pages.Length; p++) Label(i.objectsToSkip[p] = Hidden("Page" + (p + 1), intro), "Text", pages[p]);
		});
		Button(intro, "Skip", skip, "SkipCurrentWindow");
		// One tap on Help calls the controller's SwitchIntro(false) and, through a second listener
		// on the same onClick, the intro's SetStart.
		Wire(Button(Playing, "Help", c, "SwitchIntro", false).onClick, skip, "SetStart");
		Label(c.tutor, "Text", "Tap a tool in the hot panel to take it, open the inventory to craft");
		Add<ScrollSizeChange>(Add<Scrollbar>(Obj("TutorScroll", c.tutor)).gameObject);
		// Closing the tutorial deactivates it and calls SetPause(false) on the controller from the
		// same click.
		Wire(Button(c.tutor, "CloseTutor", c.tutor, "SetActive", false).onClick, c, "SetPause", false);

		// mark sits under the camera and compass on the HUD; compass starts inactive and is the
		// arrow that both Pointer and CameraPointer are given.
		GameObject mark = Hidden("PointerMark", Eyes), compass = Picture(Playing, "CameraPointer", "Arrow").gameObject;
		compass.SetActive(false);
		// Pointer rides 1.5 units above the player's origin and is also stored on the controller.
		Pointer pointer = c.pointer = Add<Pointer>(Obj("Pointer", Player, 0, 1.5f, 0), p => p.camPointer = compass);
		Add<CameraPointer>(compass, p => { p.pointer = pointer.transform; p.cameraPointer = mark.transform; });
		GameObject sign = Obj("Signpost", null, -20, 1, 40), glow = Hidden("Glow", sign);
		// The Read button is made here but not kept; the trigger below finds it by the same name,
		// so the two strings have to match.
		Tap("Read");
		ButtonTrigger t = TapZone(sign, null, 4);
		t.orYouCanFindByName = "Read";
		// A tap sets the pointer's target to a Treasure object made at (40, 1, 80), which is 60
		// units from the sign along x and 40 along z.
		Wire(t.tapEvent, pointer, "SetTarget", Obj("Treasure", null, 40, 1, 80).transform);
		Wire(t.enterTriggerEvent, glow, "SetActive", true);
		Wire(t.exitTriggerEvent, glow, "SetActive", false);

		GameObject sounds = Obj("SoundManager");
		// The name given here is the same as the looping Ambient entry in the clip list below.
		Sound(sounds, "Ambient");
		// Each Sound entry is built from field name and value pairs; Ambient adds loop true and
		// volume 50, and the other two keep their defaults.
		Set(Add<SoundManager>(sounds), "clips", new[]
		{
			Entry<SoundManager>("Sound", "name", "MagicCrystalEnchant", "clip", Asset<AudioClip>("Enchant")),
			Entry<SoundManager>("Sound", "name", "Ambient", "clip", Asset<AudioClip>("Waves"), "loop", true, "volume", 50f),
			Entry<SoundManager>("Sound", "name", "Click", "clip", Asset<AudioClip>("Click")),
		});

		GameObject modal = Obj("ModalWindow", Canvas);
		ModalWindow mw = Add<ModalWindow>(modal, m => { m.window = Hidden("ConfirmWindow", modal); m.warningText = Label(m.window, "Warning"); });
		// Accept passes true and Deny passes false to the same TakeResult method.
		Button(mw.window, "Accept", mw, "TakeResult", true);
		Button(mw.window, "Deny", mw, "TakeResult", false);

		GameObject line = Prefab("FloatedLine");
		Add<Text>(line);
		Add<FloatedTextItem>(line);
		Add<FloatedText>(Obj("FloatedText", Playing), f => f.textPrefab = line);

		GameObject icon = Prefab("StatusIcon"), row = Prefab("StatusLine");
		// Two StatusItem prefabs: the icon one uses an Image on itself, while the line one uses an
		// Icon picture and a Text label as children.
		Add<StatusItem>(icon, s => s.statusIcon = Add<Image>(icon));
		Add<StatusItem>(row, s => { s.statusIcon = Picture(row, "Icon"); s.statusText = Label(row, "Text"); });
		StatusController sc = Add<StatusController>(Obj("StatusController", Canvas), s =>
		{
			// Icons go on the HUD, while the full status lines go inside the inventory window.
			s.iconContainer = Obj("StatusIcons", Playing).transform;
			s.statusContainer = Obj("Statuses", c.inventorywindow).transform;
			s.iconPrefab = icon;
			s.statusPrefab = row;
		});
		Set(sc, "allRightStatus", Entry<StatusController>("Status", "statusText", "All right", "textColor", Color.green, "icon", Art("AllRight")));
		// Each tuple becomes one red Status entry naming a PlayerData field on d's object:
		// ("Wounded", "healthCurrent", 30f) gives statusText Wounded, variableName healthCurrent,
		// minValue -1, maxValue 30 and the icon Art("Wounded"); the other three use 20.
		Set(sc, "statuses", new[] { ("Hungry", "fulnessCurrent", 20f), ("Thirsty", "waterCurrent", 20f), ("Tired", "energyCurrent", 20f), ("Wounded", "healthCurrent", 30f) }
			.Select(s => Entry<StatusController>("Status", "statusText", s.Item1, "variableName", s.Item2, "className", "PlayerData", "gameObject", d.gameObject,
				"minValue", -1f, "maxValue", s.Item3, "textColor", Color.red, "icon", Art(s.Item1))).ToArray());
		// Transform.Find without a slash looks only at Playing's direct children. If there is no
		// Inventory child, or it has no Button, this throws a NullReferenceException; otherwise
		// opening the inventory also calls UpdateStatus(true).
		Wire(Playing.transform.Find("Inventory").GetComponent<Button>().onClick, sc, "UpdateStatus", true);

		// The flash hangs 1 unit in front of the camera.
		GameObject flash = Obj("MuzzleFlash", Eyes, 0, 0, 1);
		Add<Light>(flash, l => l.intensity = 2);
		// If flash has no MeshRenderer once WeaponFlash is added, GetComponent returns null and
		// this assignment throws.
		Add<WeaponFlash>(flash).GetComponent<MeshRenderer>().sharedMaterial = Asset<Material>("Flash");
		// Setting the tint on sharedMaterial changes the Flash material asset itself, so every
		// renderer using it shows the tint.
		flash.GetComponent<MeshRenderer>().sharedMaterial.SetColor("_TintColor", new Color(1, 0.8f, 0.4f, 1));
		// The hint's timer is 5, counted in unscaled delta time, which keeps running while
		// Time.timeScale is 0.
		Add<HideByTimer>(Label(Playing, "Hint", "Tap Help to see the intro again").gameObject, h => { h.timer = 5; h.isUnscaledDeltaTime = true; });
		Add<SetOffOnFinal>(Label(Canvas, "Loading", "Loading...").gameObject);
		// The player starts at (0, 1, 0), so NearShell at (10, 0, 40) is about 41 units away and
		// FarShell at (300, 0, 40) about 303. That puts them on either side of 100, the square
		// root of dist; x below 100 picks the Near name.
		Add<Optimizer>(Player, o => { o.dist = 100 * 100; o.steps = 4; o.hidedTag = "Decor"; });
		foreach (float x in new[] { 10f, 300f }) Obj(x < 100 ? "NearShell" : "FarShell", null, x, 0, 40).tag = "Decor";

		GameObject palm = Prefab("Palm"), clouds = Prefab("Clouds"), firework = Prefab("Firework");
		palm.transform.position = new Vector3(-10, 0, 40);
		Add<MeshFilter>(palm);
		// RandomMesh targets the palm itself, which has just been given the MeshFilter above.
		Add<RandomMesh>(palm, r => { r.target = palm; r.array = new[] { Asset<Mesh>("Palm1"), Asset<Mesh>("Palm2"), Asset<Mesh>("Palm3") }; });
		// RandomMaterial's target is a new SkinnedMeshRenderer on the palm, with a green and a dry
		// material to pick from.
		Add<RandomMaterial>(palm, r => { r.target = Add<SkinnedMeshRenderer>(palm); r.mats = new[] { Asset<Material>("PalmGreen"), Asset<Material>("PalmDry") }; });
		Add<SimpleRotate>(palm);
		Add<MeshRenderer>(clouds, r => r.sharedMaterial = Asset<Material>("Clouds"));
		Add<ScrollingUVs_Layers>(clouds, s => s.uvAnimationRate = new Vector2(0.1f, 0));
		Add<StartParticleOnEnable>(firework, s => s.deactivateAfter = 1);
		Add<DestroyMeAfter>(firework, m => m.timer = 2);
		Add<InitWorld>(Obj("World"), w => w.prefabs = new Object[] { palm, clouds, firework });
		Add<HideAds>(Button(Playing, "NoAds").gameObject);

		Console.SystemVariableListener Module(Console.SystemVariableType type) => new Console.SystemVariableListener { type = type };
		// A line that shows (and, but for strings, edits) a public field of the component.
		Console.VariableListener Watch(Component target, string field, Console.VariableType type, float step = 1) => new Console.VariableListener
		{
			variableName = field, className = target.GetType().Name, type = type, gameObject = target.gameObject, editSensivity = step
		};
		// A button that calls a method of GameController, with an optional text.
		Console.ButtonAction Action(string text, string method, string argument = null)
		{
			// Wire needs an event to add the controller call to, so a fresh UnityEvent is made
			// first.
			Console.ButtonAction a = new Console.ButtonAction { buttonText = text, action = new UnityEngine.Events.UnityEvent() };
			Wire(a.action, c, method, argument);
			return a;
		}
	}
}
