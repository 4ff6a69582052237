/*
 * Creates the Game canvas and its HUD, and hands each element to the script that drives it by
 * assigning it to a field of GameController, PlayerData, the weapon controller, the builder, the
 * day-night cycle, the saver or the skill controller. It reads Player, Weapons and Builder, so
 * PlayerObject must have run first. It also sets Canvas, Gui and Playing, which Missions here and
 * the helpers later use. Missions turns text lines into missions with their quests, and
 * SkillWindow fills the skill window with a row prefab and one skill per Skills value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// The GUI canvas "Game": the playing HUD (stat bars, weapon, day, missions, joystick, loot), the
/// screens and windows GameController switches, the journal, cooldown and skill windows.
/// </summary>
static partial class GameScene
{
	static void Hud()
	{
		GameController c = Controller;
		PlayerData d = Data;
		// Canvas is set first because every later object, here and in the other parts of the
		// scene, hangs off it.
		Canvas = Obj("Game");
		Add<Canvas>(Canvas);
		Gui = c.ScreenGameGUI = Obj("ScreenGameGUI", Canvas);
		// The playing panel is one object, stored in two controller fields and in Playing.
		Playing = c.playingPanel = c.windowPlaying = Obj("PlayingPanel", Gui);
		c.ScreenLose = Hidden("ScreenLose", Canvas);
		c.ScreenWin = Hidden("ScreenWin", Canvas);
		c.restartWorld = Hidden("RestartWorld", Canvas);
		c.tutor = Hidden("Tutor", Canvas);
		c.intro = Hidden("Intro", Canvas);
		c.roughSleep = Hidden("RoughSleep", Gui);
		c.textSleeping = Hidden("TextSleeping", Gui);
		c.faderBlack1 = Picture(Gui, "FaderBlack1");
		c.faderBlack2 = Picture(Gui, "FaderBlack2");
		c.btnSleep = Tap("Sleep").gameObject;
		c.deltaText = Label(Playing, "DeltaText").gameObject;
		// DeltaText goes on the label object made just above, which then starts inactive.
		Add<DeltaText>(c.deltaText).gameObject.SetActive(false);
		c.crystalSpritePrefab = Prefab("Crystal");
		Add<Image>(c.crystalSpritePrefab, i => i.sprite = Art("MagicCrystal"));

		GameObject stats = Obj("StatBars", Playing);
		d.barHealth = Bar(stats, "HealthBar");
		d.barEnergy = Bar(stats, "EnergyBar");
		d.barMaxEnergy = Bar(stats, "MaxEnergyBar");
		d.barFulness = Bar(stats, "FulnessBar");
		d.barOxygen = Bar(stats, "OxygenBar");
		d.barWater = Bar(stats, "WaterBar");
		d.barWarm = Bar(stats, "WarmBar");
		d.barCold = Bar(stats, "ColdBar");
		d.barXp = Bar(Playing, "XpBar");
		d.levelText = Label(Playing, "Level");
		d.scoreText = Label(Playing, "Score");
		d.redEffectAnimator = Add<Animator>(Obj("RedEffect", Canvas));

		Weapons.weaponImage = Picture(Playing, "Weapon");
		Weapons.weaponDurabilityBar = Picture(Playing, "WeaponDurability");
		Weapons.weaponPercentText = Label(Playing, "WeaponPercent");
		Weapons.weaponReloadStats = Label(Playing, "WeaponReload");
		c.daynight.dayCounter = Label(Playing, "Day");
		// The cast needs the picture's transform to be a RectTransform; otherwise it throws
		// InvalidCastException.
		c.daynight.dayNightIndicator = (RectTransform)Picture(Playing, "DayNightIndicator").transform;
		c.btnLoot = Button(Playing, "Loot", c, "WantToLootTheItem").gameObject;
		c.btnLoot.SetActive(false);
		// Player must already carry a SwimmingController, added in PlayerObject, or GetComponent
		// gives null and this throws.
		Player.GetComponent<SwimmingController>().JumpButton = Button(Playing, "Jump").gameObject;
		c.joy = Obj("Joy", Gui);
		// The joystick gets a Canvas of its own, nested inside the game canvas.
		Add<Canvas>(c.joy);
		c.joystickImage = Picture(c.joy, "Joystick");

		// Both buttons call the builder made in PlayerObject: Build runs CreateObj and CancelBuild
		// runs CancelCreate.
		Builder.btnCreator = Button(Playing, "Build", Builder, "CreateObj").gameObject;
		Builder.btnCreatorCancel = Button(Playing, "CancelBuild", Builder, "CancelCreate").gameObject;
		Builder.horizontalSlider = Obj("RotateSlider", Playing);
		// m_MaxValue is the serialized field behind Slider.maxValue, so with the default minimum
		// of 0 the rotate slider spans 0 to 30. The height slider keeps the default range of 0 to
		// 1.
		Add<Slider>(Builder.horizontalSlider, s => Set(s, "m_MaxValue", 30f));
		Builder.verticalSlider = Obj("HeightSlider", Playing);
		Add<Slider>(Builder.verticalSlider);

		c.lootJournal = Add<LootJournal>(Obj("LootJournal", Gui), j => j.lootJournalItem = JournalLine());
		GameObject cooldown = Obj("CooldownController", Canvas);
		c.cooldown = Add<CooldownController>(cooldown, k =>
		{
			k.cooldown = Hidden("Cooldown", cooldown);
			k.cooldownArrow = Hidden("CooldownArrow", cooldown);
			Add<Image>(k.cooldownArrow);
		});
		GameSaver saver = c.saver;
		saver.savingBar = Bar(Gui, "SavingBar");
		saver.savingBar.gameObject.SetActive(false);

		// Missions needs Playing, set above, and adds to the controller's existing mission list.
		Missions();
		c.skillwindow = Hidden("SkillWindow", Gui);
		c.missionwindow = Hidden("MissionWindow", Gui);
		c.CookButton = Hidden("Cook", Playing);
		SkillWindow(c.skillwindow);
		c.marketwindow = Hidden("MarketWindow", Gui);
	}

	static GameObject JournalLine()
	{
		// A prefab whose LootJournalItem points at an Image picture under an Icon child and at a
		// Text label.
		GameObject line = Prefab("JournalLine");
		Add<LootJournalItem>(line, li =>
		{
			li.imag = Picture(Obj("Icon", line), "Image");
			li.text = Label(line, "Text");
		});
		return line;
	}

	/// The missions, each with its window on the HUD, and the quests that finish it.
	static void Missions()
	{
		GameObject list = Obj("Missions", Playing);
		foreach (string line in new[]
		{
			"Break a stone: DestroyStone",
			"Make an axe and cut a tree: CraftAxe DestroyTreeWithAxe",
			"Make a pickaxe and mine stone: CraftPickaxe CollectStoneWithPickaxe",
			"Hunt and cook: KillAnimal CraftCampfire CraftMeat",
			"Fish: CraftFishingrod CollectFish FryFish",
			"Build a house: CraftFoundation CraftWall CraftRoof",
		})
		{
			// Text before the colon is the mission's name and the words after it are Quest names:
			// "Fish: CraftFishingrod CollectFish FryFish" gives the name Fish and three
			// sub-missions, with the leading space dropped by RemoveEmptyEntries. Enum.Parse
			// throws ArgumentException for a word that is not a Quest member.
			string[] parts = line.Split(':');
			MissionController.Mission m = new MissionController.Mission { name = parts[0], subMissions = new List<MissionController.SubMission>() };
			// The window number comes from the count before this mission is added, so with an
			// empty list the windows run from Mission1 to Mission6.
			m.window = Obj("Mission" + (Controller.missionController.missions.Count + 1), list);
			Label(m.window, "Text", m.name);
			foreach (string q in parts[1].Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
				m.subMissions.Add(new MissionController.SubMission { quest = (Quest)Enum.Parse(typeof(Quest), q) });
			Controller.missionController.missions.Add(m);
		}
	}

	/// The skills window: free points, the stats and a row per skill (made by SkillController).
	static void SkillWindow(GameObject window)
	{
		SkillController s = SkillControl;
		s.freeSkillsText = Label(window, "SkillPoints");
		s.healthStatText = Label(window, "SkillHealth");
		s.foodStatText = Label(window, "SkillFood");
		s.energyStatText = Label(window, "SkillEnergy");
		Data.barXp2 = Bar(window, "XpBar2");
		s.skillListContainer = Obj("SkillList", window).transform;
		GameObject row = Prefab("SkillRow");
		Add<SkillPrefab>(row, p =>
		{
			// Label's result has a gameObject, so it is not a string; p.name is therefore
			// SkillPrefab's own field and not the name that every Unity object has.
			p.name = Label(row, "Name");
			p.level = Label(row, "Level");
			p.bar = Bar(row, "Steps", false);
			p.button = Add<EventTrigger>(row);
			// A new EventTrigger.Entry has eventID PointerClick and an empty callback, so each row
			// holds one click entry with no listeners yet.
			p.button.triggers.Add(new EventTrigger.Entry());
		});
		s.skillRowPrefab = row;
		// One skill is added per Skills value, and its name and icon art both come from the enum
		// name.
		foreach (Skills k in Enum.GetValues(typeof(Skills)))
			s.skills.Add(new SkillController.Skill { name = k.ToString(), skillType = k, iconImage = Art(k.ToString()) });
	}
}
