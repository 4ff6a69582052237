/*
 * Plays a new game and checks the survival systems at fixed spots in the scene: zones for damage,
 * cold, warmth, sleep and water, a campfire, and two spots with different swim speeds. Stats are
 * read from PlayerData after waits in Run, so the expected values are rates multiplied by seconds.
 * Turned measures how far the day-night time moved, wrapping at 360: going from 350 to 10 gives
 * ((10-350)%360+360)%360 = 20, not -340.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// Survival: the stat tick and its warnings, damage and death, eating, sleeping, day and night,
/// rain, water and warmth, each played from a new game at the places the scene holds them.
/// </summary>
public class SurvivalTests
{
	/// The degrees the sun turned from one time of day to another.
	static float Turned(float from, float to) { return ((to - from) % 360 + 360) % 360; }

	[Fact]
	public void StatsDriftWhilePlayingNotWhilePausedAndWarn()
	{
		using (Play play = new Play())
		{
			PlayerData pd = play.Begin().playerData;
			float fulness = pd.fulnessCurrent, water = pd.waterCurrent, max = pd.maxEnergyCurrent;
			play.Run("wait 10");
			// Over 10 s, fulness and water each fall by 2 and max energy falls by 1, checked to
			// one decimal.
			Assert.Equal(fulness - 2, pd.fulnessCurrent, 1);
			Assert.Equal(water - 2, pd.waterCurrent, 1);
			Assert.Equal(max - 1, pd.maxEnergyCurrent, 1);
			fulness = pd.fulnessCurrent;
			// While the inventory is open the drift stops, and fulness moves by no more than 0.01.
			play.Run("click Inventory", "wait 10", "click CloseInventory");
			Assert.InRange(fulness - pd.fulnessCurrent, 0, 0.01f);

			pd.fulnessCurrent = 0.1f;
			pd.maxEnergyCurrent = 0.5f;
			pd.healthCurrent = 20.5f;
			// One stat tick at these low values raises the hunger, tiredness and dying warnings.
			// Fulness stops at 0, and the bars show whole numbers.
			string shown = play.Run("wait 1", "show LootJournal", "show StatBars");
			Assert.Contains("\"I am hungry\"", shown);
			Assert.Contains("\"I am tired\"", shown);
			Assert.Contains("\"I should die soon\"", shown);
			Assert.Contains("FulnessBar/Value: \"0\"", shown);
			Assert.Contains("HealthBar/Value: \"19\"", shown);
		}
	}

	[Fact]
	public void DamageThroughClothesThenDeathStopsTime()
	{
		using (Play play = new Play())
		{
			GameController gc = play.Begin();
			PlayerData pd = gc.playerData;
			gc.LootTheItem(ItemType.YBody, 1, true);
			gc.Wear(ItemType.YBody);
			float health = pd.healthCurrent;
			play.Run("goto -80 1 -40", "wait 0.3");
			// The zone hits once within 0.3 s for 2, cut to 1.8 by the worn YBody.
			Assert.Equal(health - 2 * 0.9f, pd.healthCurrent, 3);
			Assert.Contains("Attack", pd.redEffectAnimator.triggerLog);
			Assert.Contains("GetHit", gc.cameraAnimator.triggerLog);
			Assert.True(SkillController.Instance.healthCounter > 0);
			health = pd.healthCurrent;
			// Standing outside the zone causes no damage.
			play.Run("goto 0 1 0", "wait 1");
			Assert.Equal(health, pd.healthCurrent);
			play.Run("goto -80 1 -40", "wait 10");
			// Ten seconds of hits wear the body cloth below full durability.
			Assert.True(gc.clothController.clothes[ItemType.YBody].Durability < 1);

			// A health of 3 does not survive the next tick. Health stops at 0, and the lose
			// screen, the death sound and the frozen time follow.
			pd.healthCurrent = 3;
			string log = play.Run("wait 1", "show ScreenLose");
			Assert.Equal(0, pd.healthCurrent);
			Assert.Contains("YOU DIE!", log);
			Assert.DoesNotContain("ScreenLose is hidden", log);
			Assert.True(play.Named("sndDie").GetComponent<AudioSource>().isPlaying);
			Assert.Equal(0, Time.timeScale);
			Assert.False(gc.playerController.isActive);
			play.Run("wait 5");
			// Five more seconds still leave a single YOU DIE in the log, so death is handled only
			// once.
			Assert.Single(System.Text.RegularExpressions.Regex.Matches(play.Output.ToString(), "YOU DIE!"));
		}
	}

	[Fact]
	public void EatingTakesOneAndGivesItsStatsScaledByCooking()
	{
		using (Play play = new Play())
		{
			GameController gc = play.Begin();
			PlayerData pd = gc.playerData;
			// Looting at this spot gives the berries that are eaten below.
			play.Run("goto 44 1 40", "wait 0.5", "click Loot", "wait 3");
			SkillController.Instance.GetSkill(Skills.Cooking).level = 3;
			pd.fulnessCurrent = pd.waterCurrent = 50;
			pd.healthCurrent = 90;
			string shown = play.Run("click Inventory", "click InventoryBackpack/Berries/Use", "show InventoryBackpack/Berries");
			// With Cooking at level 3 the scale is 0.33 + 0.067*7 = 0.799. Fulness becomes
			// 50+10*0.799 = 57.99, water 53.995 and health 91.598.
			float coef = 0.33f + 0.067f * 7;
			// One berry is used, which leaves 3.
			Assert.Contains("Count: \"3\"", shown);
			Assert.Equal(50 + 10 * coef, pd.fulnessCurrent, 3);
			Assert.Equal(50 + 5 * coef, pd.waterCurrent, 3);
			Assert.Equal(90 + 2 * coef, pd.healthCurrent, 3);
			Assert.True(gc.soundEat.isPlaying);
		}
	}

	[Fact]
	public void SleepAboveTheWaterAndRoughSleepRestoreOnceAPressAndPassTime()
	{
		using (Play play = new Play())
		{
			GameController gc = play.Begin();
			PlayerData pd = gc.playerData;
			// The Sleep button stays hidden below the water line. Moving away and back resets the
			// zone before the real check.
			Assert.Contains("Sleep is hidden", play.Run("goto -40 -0.5 -40", "show Sleep", "goto 0 1 0", "goto -40 1 -40", "goto 0 1 0"));
			pd.healthCurrent = 40;
			pd.maxEnergyCurrent = pd.energyCurrent = 10;
			float time = gc.daynight.stime;
			// For the first 5 s of sleep the text and cooldown show and health is still 40.
			string shown = play.Run("goto -40 1 -40", "show Sleep", "click Sleep", "show TextSleeping", "show Cooldown", "wait 5");
			Assert.DoesNotContain("hidden", shown);
			Assert.Contains("\"Sleeping...\"", shown);
			Assert.Equal(40, pd.healthCurrent, 0);
			play.Run("wait 2");
			// By 7 s the screen is fully black, health has gained 25 to reach 65, both energies
			// are at 100, and the day has turned about 108 to 110 degrees.
			Assert.Equal(1, gc.faderBlack1.color.a);
			Assert.Equal(65, pd.healthCurrent, 0);
			Assert.Equal(100, pd.maxEnergyCurrent, 0);
			Assert.Equal(100, pd.energyCurrent, 0);
			Assert.InRange(Turned(time, gc.daynight.stime), 108, 110);
			shown = play.Run("wait 5", "show TextSleeping", "show Sleep");
			Assert.Equal(0, gc.faderBlack1.color.a);
			Assert.Contains("TextSleeping is hidden", shown);
			Assert.Contains("Sleep is hidden", shown);
			// The Sleep camera trigger fired once for the one press.
			Assert.Single(gc.cameraAnimator.triggerLog.FindAll(t => t == "Sleep"));

			pd.maxEnergyCurrent = 10;
			time = gc.daynight.stime;
			shown = play.Run("click SleepRough", "show RoughSleep", "wait 1.5");
			Assert.DoesNotContain("hidden", shown);
			// Rough sleep moves time gradually: after 1.5 s the turn is 40 to 60 degrees, and
			// after 5.5 s it reaches the full 108 to 110 degrees while max energy rises by 50,
			// from 10 to 60.
			Assert.InRange(Turned(time, gc.daynight.stime), 40, 60);
			shown = play.Run("wait 4", "show RoughSleep");
			Assert.Contains("RoughSleep is hidden", shown);
			Assert.Equal(60, pd.maxEnergyCurrent, 0);
			Assert.InRange(Turned(time, gc.daynight.stime), 108, 110);
		}
	}

	[Fact]
	public void DaysCountAtMidnightAndTheSunFollowsTheTime()
	{
		using (Play play = new Play())
		{
			DayNightSurvival dn = play.Begin().daynight;
			Assert.Equal(1, dn.currentDay);
			// A stime just under 180 crosses it within 3 s, and the day counter moves to 2 with
			// the night look: no sun, dark ambient light and fog starting at 10.
			dn.stime = 179.6f;
			string shown = play.Run("wait 3", "show LootJournal", "wait 1", "show Day");
			Assert.Contains("\"2 days\"", shown);
			Assert.Contains("\"DAY 2 Night\"", shown);
			Assert.InRange(dn.sun.intensity, 0, 0.01f);
			Assert.InRange(RenderSettings.ambientLight.g, 0, 0.01f);
			Assert.Equal(10, RenderSettings.fogStartDistance, 0);
			// From 359 the time wraps past 360 into the day: full sun and fog from about 60 to
			// 300.
			dn.stime = 359;
			shown = play.Run("wait 2", "show Day");
			Assert.Contains("\"DAY 2 Day\"", shown);
			Assert.InRange(dn.sun.intensity, 0.99f, 1);
			Assert.InRange(RenderSettings.fogStartDistance, 59, 60);
			Assert.InRange(RenderSettings.fogEndDistance, 297, 300);
		}
	}

	[Fact]
	public void RainFollowsTheCameraTurnsOnAndOffAndStopsUnderwater()
	{
		using (Play play = new Play())
		{
			play.Begin();
			Rain rain = play.Find<Rain>();
			ParticleSystem.MinMaxCurve rate = rain.prain.emission.rateOverTime;
			play.Run("goto 10 1 20", "wait 1");
			Assert.True(rain.on && rain.prain.isPlaying && rain.prain.enableEmission);
			// The rain system follows the player's position at a height of 195.
			Assert.Equal(new Vector3(10, 195, 20), rain.prain.transform.position);
			Assert.Equal(1, rain.aus.volume);
			play.Run("goto 10 -3 20", "wait 1");
			// Under water the rain object is switched off and the second system stops. Surfacing
			// brings them back.
			Assert.False(rain.prain.gameObject.activeSelf || rain.prain2.isPlaying || rain.prain2.enableEmission);
			play.Run("goto 10 1 20", "wait 1");
			Assert.True(rain.prain.gameObject.activeSelf && rain.prain2.isPlaying);
			// The rain state flips between 55.5 s and 56.5 s, and the volume follows it, 1 when on
			// and 0 when off.
			string log = play.Run("wait 55.5");
			bool on = rain.on;
			log += play.Run("wait 1");
			Assert.NotEqual(on, rain.on);
			Assert.Equal(rain.on ? 1 : 0, rain.aus.volume);
			log += play.Run("wait 65");
			Assert.Contains("change Weather to", log);
			// Over the next 65 s the weather changes are logged and the emission rate no longer
			// matches its start.
			Assert.NotEqual(rate.constantMax, rain.prain.emission.rateOverTime.constantMax);
		}
	}

	[Fact]
	public void UnderwaterDrainsOxygenEnergyThenHealthAndSurfacingRestores()
	{
		using (Play play = new Play())
		{
			GameController gc = play.Begin();
			PlayerData pd = gc.playerData;
			Camera cam = play.Named("FirstPersonCharacter").GetComponent<Camera>();
			string shown = play.Run("goto 5 -2 5", "wait 2", "show OxygenBar", "show WaterDown");
			Assert.True(pd.underwaterCamera.isUnder && pd.underwaterCamera.GetComponent<AudioSource>().isPlaying);
			Assert.Equal(25, cam.farClipPlane);
			Assert.False(gc.soundMain.isPlaying);
			Assert.DoesNotContain("hidden", shown);
			// Two seconds under water take oxygen from 100 to 94 and some energy, but no health
			// yet. The far clip shrinks to 25 and the main sound stops.
			Assert.Equal(94, pd.oxygenCurrent, 0);
			Assert.InRange(pd.energyCurrent, 80, 86);
			Assert.Equal(100, pd.healthCurrent);
			play.Run("wait 12");
			bool red = false;
			// After 12 more seconds, this polls in 0.02 s steps for up to 1.2 s until the fader is
			// in a red flash, the choking damage signal.
			for (int i = 0; i < 60 && !red; i++)
			{
				play.Run("wait 0.02");
				red = gc.simpleFader.timer > 0.9f && gc.simpleFader.color.r == 1 && gc.simpleFader.color.g == 0;
			}
			Assert.True(red);
			Assert.True(pd.healthCurrent < 100);
			Assert.True(play.Named("Choke").GetComponent<AudioSource>().isPlaying);
			Assert.Equal(1, play.Named("WaterNoise").GetComponent<AudioSource>().volume);
			// Surfacing clears the underwater state at once and the main sound returns. The oxygen
			// bar hides about 5 s later.
			shown = play.Run("goto 5 1 5", "wait 0.1", "show WaterDown");
			Assert.False(pd.underwaterCamera.isUnder);
			Assert.Contains("WaterDown is hidden", shown);
			Assert.True(gc.soundMain.isPlaying);
			Assert.Contains("OxygenBar is hidden", play.Run("wait 5", "show OxygenBar"));

			// These two spots set different swim speeds, 0.2 and 4.
			SwimSpeedAt(play, "goto -90 -1 -40", 0.2f);
			SwimSpeedAt(play, "goto -90 -1 -30", 4);
		}
	}

	static void SwimSpeedAt(Play play, string go, float speed)
	{
		// The 0.1 s wait gives the zone time to apply its speed.
		play.Run(go, "wait 0.1");
		Assert.Equal(speed, play.Find<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>().m_SwimSpeed, 3);
	}

	[Fact]
	public void WarmAndColdZonesTheCampfireAndClothesAgainstTheChill()
	{
		using (Play play = new Play())
		{
			GameController gc = play.Begin();
			PlayerData pd = gc.playerData;
			string shown = play.Run("goto -50 1 -40", "wait 2", "show WarmBar");
			// Two seconds in the warm zone take warm2 to 40, a rate of 20 per second.
			Assert.Equal(40, pd.warm2Current, 0);
			Assert.Contains("Value: \"40\"", shown);
			shown = play.Run("goto -60 1 -40", "wait 8", "show LootJournal", "show ColdBar");
			Assert.Contains("\"I am cold\"", shown);
			Assert.Contains("Value: \"100\"", shown);
			// In the cold zone, hypothermia forces walking and costs health, and the cold bar
			// shows 100.
			Assert.True(pd.warmHypothermia && gc.playerController.fps.m_IsWalking);
			Assert.True(pd.healthCurrent < 100);
			play.Run("goto 0 1 0", "wait 10");
			// Ten seconds away from any zone leave warm2 at -99.4.
			Assert.Equal(-99.4f, pd.warm2Current, 1);

			GameObject fire = play.Named("Campfire");
			play.Run("goto -70 1 -40", "wait 1");
			// Near the campfire the flames, the border and the light come on, cooking is allowed
			// and the campfire counts as a crafting object. All of this clears when the player
			// leaves.
			Assert.True(pd.nearFire && gc.canCook);
			Assert.True(fire.transform.Find("Flames").gameObject.activeSelf && fire.transform.Find("BotBorder").gameObject.activeSelf);
			Assert.InRange(fire.GetComponent<Light>().intensity, 0.25f, 0.5f);
			Assert.True(gc.playerController.GetCraftingObject(ItemType.Campfire) >= 0);
			play.Run("goto 0 1 0", "wait 0.1");
			Assert.False(pd.nearFire || gc.canCook);

			gc.LootTheItem(ItemType.YBody, 1, true);
			gc.Wear(ItemType.YBody);
			pd.warm2Current = 0;
			play.Run("goto -60 1 -40", "wait 2");
			// With YBody worn, 2 s of cold from 0 gives -2*20*0.8 = -32, so the cloth cuts the
			// chill by 20%.
			Assert.Equal(-2 * 20 * 0.8f, pd.warm2Current, 0);
		}
	}
}
