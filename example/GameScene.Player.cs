/*
 * Builds the player hierarchy: FPSController, with FirstPersonCharacter as its camera child
 * carrying the arms, melee trigger, particles and held weapons, plus a separate Creator for
 * placing builds. It needs Data and Controller set beforehand. It publishes Player, Eyes, Weapons
 * and Builder, which Hud and the helpers read, so it runs before them. Tool makes one weapon child
 * per item type and sets its damage coefficients by field name.
 */
using UnityEngine;
using static Kit;

/// <summary>
/// The player: FPSController with its camera, hands, weapons and melee trigger, and the creator that
/// places builds in front of it.
/// </summary>
static partial class GameScene
{
	public static WeaponController Weapons;
	public static Creator Builder;

	static void PlayerObject()
	{
		Player = Obj("FPSController", null, 0, 1, 0);
		Player.tag = "Player";
		Player.layer = LayerMask.NameToLayer("Player");
		Add<Rigidbody>(Player, r => r.isKinematic = true);
		PlayerController pc = Add<PlayerController>(Player, p => p.playerData = Data);
		// Takes whatever AudioSource Player carries once PlayerController is added; with none, the
		// field is null.
		pc.getHitSound = Player.GetComponent<AudioSource>();
		Add<SwimmingController>(Player);
		Weapons = Add<WeaponController>(Player);
		Controller.playerController = pc;
		Controller.weaponController = Weapons;

		Eyes = Obj("FirstPersonCharacter", Player, 0, 0.8f, 0);
		Eyes.tag = "MainCamera";
		Data.underwaterCamera = Add<UnderwaterCamera>(Eyes, u =>
		{
			// Runs on the UnderwaterCamera's object, so Eyes must already hold an AudioSource
			// here, or this throws.
			u.GetComponent<AudioSource>().clip = Asset<AudioClip>("Underwater");
			u.WaterUp = Obj("WaterProDaytime");
			u.WaterDown = Hidden("WaterDown", Eyes);
			u.splash = Asset<AudioClip>("Splash");
		});
		// One Animator on the camera is shared by the controller and the weapon controller.
		Controller.cameraAnimator = Weapons.cameraAnimator = Add<Animator>(Eyes);
		GameObject arms = Obj("Arms", Eyes);
		Weapons.handAnimator = Add<Animator>(arms);
		Controller.hands = new[] { Add<SkinnedMeshRenderer>(arms) };
		Add<FireFlare>(Obj("FireFlare", Eyes));
		GameObject melee = Obj("MeleeTrigger", Eyes);
		Weapons.meleeTrigger = Trigger(melee);
		Weapons.trigger = Add<WeaponTrigger>(melee);
		GameObject magic = Obj("MagicParticles", Eyes);
		Add<ParticleSystem>(magic);
		Add<MagicWeaponParticles>(magic);
		GameObject held = Obj("Weapons", Eyes);
		// After the skill come the base damage and the coefficients for wood, stone, bushes and
		// fur: the axe has 3 on wood, the pickaxe 3 on stone, the knife 3 on bushes and fur, and
		// the rod 0 on all four.
		Weapons.weapons = new Weapon[]
		{
			Tool<UnbreakableMeleeWeapon>(held, ItemType.Fists, Skills.Hunting, 1, 1, 0.5f, 0.5f, 1),
			Tool<MeleeWeapon>(held, ItemType.Axe, Skills.Lumbering, 2, 3, 0.5f, 1, 1),
			Tool<MeleeWeapon>(held, ItemType.PickAxe, Skills.Mining, 2, 0.5f, 3, 1, 1),
			Tool<MeleeWeapon>(held, ItemType.Knife, Skills.Hunting, 2, 0.5f, 0.5f, 3, 3),
			Tool<FishingRod>(held, ItemType.FishingPole, Skills.Fishing, 1, 0, 0, 0, 0),
		};

		GameObject builder = Obj("Creator");
		// Ignore Raycast is Unity's built-in layer that the default raycast mask leaves out, so
		// raycasts without a mask pass through the creator and through its collider, which gets
		// the same layer below.
		builder.layer = LayerMask.NameToLayer("Ignore Raycast");
		Add<MeshFilter>(builder);
		Add<MeshRenderer>(builder);
		Builder = Add<Creator>(builder, c =>
		{
			c.soundBuild = Add<AudioSource>(builder);
			c.creatorCollider = Add<CreatorCollider>(Obj("CreatorCollider", builder));
			c.creatorCollider.GetComponent<BoxCollider>().isTrigger = true;
			c.creatorCollider.gameObject.layer = builder.layer;
			// The build target sits 3 units in front of the camera.
			c.target = Obj("BuildTarget", Eyes, 0, 0, 3).transform;
			c.fbGridSize = 0.5f;
			c.On = Asset<Material>("BuildOn");
			c.Of = Asset<Material>("BuildOff");
			c.Out = Asset<Material>("BuildOut");
		});
		// Unity reports trigger contacts only when one of the bodies has a Rigidbody; this one is
		// kinematic and ignores gravity, so physics does not move the creator.
		Add<Rigidbody>(builder, r => { r.isKinematic = true; r.useGravity = false; });
		Controller.creator = Builder;
	}

	/// A weapon in the hands: its model (hidden until selected) and its damage on wood, stone,
	/// bushes and fur.
	static T Tool<T>(GameObject parent, ItemType type, Skills skill, float damage, float wood, float stone, float bush, float fur) where T : Weapon
	{
		GameObject go = Obj(type.ToString(), parent);
		GameObject model = Obj("Model", go);
		Add<MeshFilter>(model, m => m.sharedMesh = Asset<Mesh>(type.ToString()));
		Add<MeshRenderer>(model);
		T w = Add<T>(go, x =>
		{
			x.itemType = type;
			x.skillRecipe = skill;
			x.weaponModelObject = model;
			x.baseDamage = damage;
			// Fists weigh 2 and every other tool weighs 5.
			x.weight = type == ItemType.Fists ? 2 : 5;
			x.actionDistance = 2.5f;
			x.actionTime = 0.8f;
		});
		// Set writes a field by name and returns its target, which is how the last call gives back
		// w.
		Set(w, "damageCoefW", wood);
		Set(w, "damageCoefS", stone);
		Set(w, "damageCoefB", bush);
		return Set(w, "damageCoefF", fur);
	}
}
