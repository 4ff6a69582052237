using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using static Kit;

/// <summary>
/// Tools and combat: the attack button, the resource health bar, a tree, a rock and a bush, a hunter's
/// pack holding the bow, arrows and clothes, the bow in the hands, the fishing rod's tip, an animal
/// spawn point with its animal prefab, a pond with a fish, and the skills window's buttons.
/// </summary>
static partial class GameScene
{
	public static GameObject Animal;

	static partial void Combat()
	{
		GameController c = Controller;
		EventTrigger attack = Add<EventTrigger>(Obj("Attack", Playing));
		foreach (bool on in new[] { true, false })
		{
			EventTrigger.Entry e = new EventTrigger.Entry { eventID = on ? EventTriggerType.PointerDown : EventTriggerType.PointerUp };
			Wire(e.callback, Weapons, "SetFire", on);
			attack.triggers.Add(e);
		}
		GameObject health = Obj("ResourceHealth", Playing);
		c.healthBarForResources = Add<HealthBarResources>(health, h =>
		{
			h.bar = Obj("Bar", health);
			h.ind = Picture(h.bar, "Fill");
			h.text = Label(h.bar, "Text");
			h.eliteImage = Picture(h.bar, "Elite").gameObject;
			h.bar.SetActive(false);
		});

		// Each takes a quarter of its own kind of damage: the axe fells the tree in two hits, the
		// pickaxe breaks the rock in three, the knife cuts the bush in two (and wears out on the tree).
		foreach (var (name, skill, item, x) in new[] { ("Tree", Skills.Lumbering, ItemType.Wood, -20), ("Rock", Skills.Mining, ItemType.Stone, -24), ("LeafBush", Skills.Squirrel, ItemType.Leaf, -28) })
		{
			GameObject go = Obj(name, null, x, 1, 22);
			Add<BoxCollider>(go, b => b.size = new Vector3(1, 3, 1));
			Add<TreeController>(go, t =>
			{
				t.skill = skill;
				t.ArmorClassW = skill == Skills.Lumbering ? 0.25f : 0;
				t.ArmorClassS = skill == Skills.Mining ? 0.25f : 0;
				t.ArmorClassB = skill == Skills.Squirrel ? 0.25f : 0;
				t.ArmorClassF = 0;
				t.experience = 5;
				t.isNonDestroyed = skill == Skills.Squirrel;
				t.loot = new List<Loot> { new Loot { item = item, minCount = 2, maxCount = 4, chance = 50 } };
			});
		}
		Set(Weapons.GetWeapon(ItemType.Knife), "_durabilityOnUse", 10f);

		Items.Weapon(ItemType.Bow, 2);
		Items.Other(ItemType.Arrow);
		GameObject pack = Obj("HuntersPack", null, -32, 1, 22);
		Trigger(pack);
		Add<LootItem>(pack, l => { l.destroyOnEmpty = true; l.loot = Items.Loots("Bow 1, Arrow 10, YHat 1, SmallBag 1"); });
		Bow bow = Tool<Bow>(Weapons.weapons[0].transform.parent.gameObject, ItemType.Bow, Skills.Hunting, 2, 0, 0, 0, 1);
		bow.arrowType = ItemType.Arrow;
		bow.arrowPlace = Obj("ArrowPlace", bow.gameObject, 0, -0.5f, 0.5f).transform;
		bow.arrowPrefab = Prefab("Arrow");
		GameObject shaft = Obj("Shaft", bow.arrowPrefab);
		Add<BoxCollider>(shaft, b => { b.size = new Vector3(0.1f, 0.1f, 0.8f); b.enabled = false; });
		Add<Rigidbody>(shaft, r => { r.isKinematic = true; r.useGravity = false; });
		Add<ConstantForce>(shaft, f => { f.relativeForce = new Vector3(0, 0, 50); f.enabled = false; });
		Add<Arrow>(shaft);
		Weapons.weapons = Weapons.weapons.Concat(new Weapon[] { bow }).ToArray();

		GameObject tip = Obj("Tip", Weapons.GetWeapon(ItemType.FishingPole).weaponModelObject, 0, 0, 2);
		Add<Fishing>(tip, f => f.tipCollider = Trigger(tip));

		Animals();
		Wire(Switch(Button(Playing, "Skills"), c.skillwindow, true).onClick, SkillControl, "UpdateInterface");
		Switch(Button(c.skillwindow, "CloseSkills"), c.skillwindow, false);
	}

	/// A lamb: it wanders, runs from the player until hurt, then follows; its spawn point lets one
	/// live at a time, for players of level 1 to 5, 5 to 40 units away. A pond beyond it holds a fish.
	static void Animals()
	{
		Animal = Prefab("BotLamb");
		Animal.tag = "Animal";
		Add<BoxCollider>(Animal, b => b.size = new Vector3(0.8f, 1.2f, 1.2f));
		Add<Rigidbody>(Animal, r => r.useGravity = false);
		GameObject model = Obj("Model", Animal);
		Add<Animator>(model);
		Add<SkillObject>(Animal, s => { s.skill = Skills.Hunting; s.value = 1; });
		Add<BotController>(Animal, b =>
		{
			b.botType = ItemType.BotLamb;
			b.WithAnimation = true;
			b.AnimationObject = model;
			b.AttackingPlace = Animal.transform;
			b.HealthMax = 5;
			b.DistanceToFollow = 15;
			b.FarDistance = 60;
			b.followTrigger = Obj("FollowTrigger", Animal);
			b.stopFollowTrigger = Obj("StopFollowTrigger", Animal);
			b.soundAttack = Sound(Animal, "Bleat");
			b.soundGetHit = Sound(Animal, "Hurt");
			b.soundDeath = Sound(Animal, "Die");
		});
		Animal.GetComponent<LootItem>().loot = Items.Loots("Meat 2");
		Animal.GetComponent<LootItem>().destroyOnEmpty = true;
		Items.Other(ItemType.BotLamb, ItemUsingType.None, 1).prefab = Animal;

		GameObject point = Obj("AnimalSpawn", null, -40, 0, 32);
		Add<MeshFilter>(point);
		Add<MeshRenderer>(point);
		object bot = Entry<BotSpawnPoint>("Bot", "name", "Lamb", "prefab", Animal, "chance", 100);
		Set(Add<BotSpawnPoint>(point), "botLists", new[] { Entry<BotSpawnPoint>("BotList", "bots", new[] { bot }, "minPlayerLevel", 1, "maxPlayerLevel", 5,
			"minInstanceDistance", 5f, "maxInstanceDistance", 40f, "randomInstancePercent", 100, "maxBotsInScene", 1) });

		GameObject pond = Obj("Pond", null, -40, 1, 50);
		pond.layer = LayerMask.NameToLayer("Water");
		Trigger(pond, 20, 2, 4);
		Add<BotSimpleFish>(Obj("Fish", pond));
	}
}
