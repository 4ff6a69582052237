using System.Collections.Generic;
using UnityEngine;
using static Kit;

/// <summary>
/// Building and the world's resources: the ground, the good and bad places the creator marks, a
/// pool and a wall spot, the resource spawn points with their tree, rock, bush and flower
/// prefabs, a berry generator (all along z = 100) and the restart-world window. The build Tree11
/// is a tree that can be felled.
/// </summary>
static partial class GameScene
{
	static partial void Building()
	{
		GameController c = Controller;
		int ignoreRaycast = LayerMask.NameToLayer("Ignore Raycast");
		Add<BoxCollider>(Obj("Ground", null, 0, -0.5f, 0), b => b.size = new Vector3(1000, 1, 1000));
		Zone("GoodPlace", "Aqua", 0, ignoreRaycast);
		Zone("BadPlace", "Bad", 10, ignoreRaycast);
		Zone("Pool", "Untagged", -20, LayerMask.NameToLayer("Water"));

		GameObject spot = Obj("WallSpot", null, -10, 2, 101.5f);
		Add<MeshRenderer>(spot).enabled = false;
		Trigger(spot, 3, 3, 3).enabled = false;
		Add<CreatorMeshPlace>(spot, p => p.meshes = new[] { Stats(ItemType.BWall).prefab.GetComponent<MeshFilter>().sharedMesh });
		Tree(Stats(ItemType.Tree11).prefab, ItemType.Wood);

		c.trees = new[] { Tree(Prefab("Tree"), ItemType.Wood) };
		c.rocks = new[] { Tree(Prefab("Rock"), ItemType.Stone, Skills.Mining) };
		c.bushes = new[] { Bush("Bush", ItemType.Berries) };
		c.flowers = new[] { Bush("Flower", ItemType.Leaf), Bush("Flower2", ItemType.Fiber) };
		ResourceType[] types = { ResourceType.Tree, ResourceType.Rock, ResourceType.Bush, ResourceType.Flower };
		for (int i = 0; i < types.Length; i++)
		{
			ResourceType t = types[i];
			Add<ResourceObject>(Obj("Spawn" + t, null, 20 + 5 * i, 0, 100), r => r.type = t);
		}

		GameObject generator = Obj("BerryGenerator", null, 45, 1, 100);
		Trigger(generator, 2, 4, 2);
		Add<ResourceGenerator>(generator, g => g.loots = Items.Loots("Berries 1"));
		generator.GetComponent<LootItem>().lootCountLimiter = 3;

		UnityEngine.UI.Button open = Button(Playing, "OpenRestartWorld", c.restartWorld, "SetActive", true);
		Wire(open.onClick, Gui, "SetActive", false);
		Wire(open.onClick, c, "SetPause", true);
		Label(c.restartWorld, "RestartWorldText", "Bring back every tree, rock, bush and flower?");
		Button(c.restartWorld, "ResetResources", c, "ResetResources");
	}

	static ItemStats Stats(ItemType type) { return Items.Others.Find(s => s.type == type); }

	/// A trigger zone: by its tag a good or a bad place for the creator's collider, by its layer water.
	static void Zone(string name, string tag, float x, int layer)
	{
		GameObject go = Obj(name, null, x, 0, 100);
		go.tag = tag;
		go.layer = layer;
		Trigger(go, 6, 4, 6);
	}

	/// A tree or rock: chopped by tools, it drops its resource.
	static GameObject Tree(GameObject go, ItemType drop, Skills skill = Skills.Lumbering)
	{
		go.layer = 8;
		(go.GetComponent<BoxCollider>() ?? Add<BoxCollider>(go)).size = new Vector3(1, 4, 1);
		Add<TreeController>(go, t =>
		{
			t.skill = skill;
			t.loot = new List<Loot> { new Loot { item = drop, minCount = 2, maxCount = 4, chance = 50 } };
		});
		return go;
	}

	/// A bush or flower: looted by hand, gone once empty.
	static GameObject Bush(string name, ItemType drop)
	{
		GameObject go = Prefab(name);
		Trigger(go);
		Add<LootItem>(go, l =>
		{
			l.destroyOnEmpty = true;
			l.loot = new List<Loot> { new Loot { item = drop, minCount = 1, maxCount = 3, chance = 50 } };
		});
		return go;
	}
}
