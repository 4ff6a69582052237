using UnityEngine;
using static Kit;

/// <summary>
/// Survival: the red fader, the sleeping text and the rough-sleep button, the rain and its weather,
/// the water effects, and the zones along z = -40: a bed (x -40), warm and cold zones (-50, -60), a campfire
/// (-70), a damage zone (-80) and, under the water, a swim barrier (-90).
/// </summary>
static partial class GameScene
{
	static partial void Survival()
	{
		GameController c = Controller;
		c.simpleFader = Add<SimpleFader>(Picture(Canvas, "RedFade").gameObject);

		Label(c.textSleeping, "Text", "Sleeping...");
		Wire(Button(Playing, "SleepRough", c, "BtnRoughSleep").onClick, c.roughSleep, "SetActive", true);
		Zone<Sleeping>("Bed", -40, 4);
		Zone<WarmChanger>("WarmZone", -50, 4).warmValue = 20;
		Zone<WarmChanger>("ColdZone", -60, 4).warmValue = -20;
		Zone<PeriodicAttackZone>("DamageZone", -80, 4);
		Zone<WaterSwimBarrier>("SwimBarrier", -90, 4, -2);

		GameObject fire = Zone<CampfireZone>("Campfire", -70, 6).gameObject;
		Add<CraftingObject>(fire).currentType = ItemType.Campfire;
		GameObject border = Hidden("BotBorder", fire);
		border.tag = "botBorder";
		Add<FireLightScript>(fire, f =>
		{
			f.fireLight = Add<Light>(fire);
			f.fireObjects = new[] { Hidden("Flames", fire), Hidden("Smoke", fire) };
			f.botBorder = Trigger(border, 10, 10, 10);
		});

		GameObject rain = Obj("Rain");
		Rain rn = Add<Rain>(rain, r =>
		{
			r.trCamera = Eyes.transform;
			r.aus = Sound(rain, "RainSound");
			r.aus.loop = true;
			r.aus.Play();
			r.prain = Add<ParticleSystem>(Obj("RainDrops", rain));
			r.prain2 = Add<ParticleSystem>(Obj("RainSplashes", rain));
		});
		Add<RandomRain>(rain);
		Add<WeatherController>(rn.prain.gameObject).maxChangeTime = 120;

		GameObject water = Obj("WaterFX", Eyes);
		Add<WaterFX>(water, w =>
		{
			w.tr = Eyes.transform;
			w.sndWaterFX = Sound(water, "WaterNoise");
			w.sndWaterFX.volume = 0;
			w.sndSteps = Sound(water, "WaterSteps");
			w.sndDamage = Sound(water, "Choke");
		});
	}

	/// A trigger zone on the z = -40 row: a box of that size at x, y with the script that reacts.
	static T Zone<T>(string name, float x, float size, float y = 1) where T : Component
	{
		GameObject go = Obj(name, null, x, y, -40);
		Trigger(go, size, size, size);
		return Add<T>(go);
	}
}
