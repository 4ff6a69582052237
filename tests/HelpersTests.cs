/*
 * Exercises the in-game helpers by driving a running scene through Play. Each test opens a Play in
 * a using block and starts the game with "click Start" or Begin. It then sends click, wait, goto
 * and show commands through Run, and asserts on the text dump Run returns or on objects reached
 * with Find and Named. Set writes private console fields by reflection so the console's filtering
 * can be checked without its inspector. Many checks depend on timing, so the wait durations are
 * set just before or just after the moment each assertion expects a change.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The helpers: the in-game console, the intro and tutorial, the signpost's context button, the
/// sound manager, the confirm dialog, the HUD texts and icons, and the visual helpers by kind.
/// </summary>
public class HelpersTests
{
	/// <summary>
	/// Clicked in pairs below, and each pair flips which of the info view and the open button is
	/// active, as the assertions after each pair check.
	/// </summary>
	const string OpenButton = "click Console/OpenButton";

	/// Sets an inspector field of the console, as a developer does in the inspector.
	static Console Set(Console console, string field, object value)
	{
		// GetField with Instance and NonPublic finds only instance fields that Console declares as
		// non-public. A misspelt name makes it return null, and the SetValue call then throws
		// NullReferenceException.
		typeof(Console).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(console, value);
		// Returns the console so calls can be chained, as where filter and writeOnlyError are
		// reset together.
		return console;
	}

	[Fact]
	public void ConsoleShowsTheLogItsModulesAndEditsTheWatchedFields()
	{
		using (Play play = new Play())
		{
			// The one-second wait lets the game start before the console button is pressed, so the
			// entry is stamped with time 1.
			string shown = play.Run("click Start", "wait 1", "click Console/Say hello/btn", "show Console/Scroll Log View");
			Assert.Contains("\"Hello from the console// time: 1", shown);
			// The same entry is gone 5.1 seconds later, so the timed log view drops lines by age.
			Assert.DoesNotContain("Hello", play.Run("wait 5.1", "show Console/Scroll Log View"));

			play.Run(OpenButton, OpenButton);
			Assert.True(!play.Named("Scroll Info View").activeSelf && play.Named("OpenButton").activeSelf);
			play.Run(OpenButton, OpenButton);
			Assert.True(play.Named("Scroll Info View").activeSelf && !play.Named("OpenButton").activeSelf);

			PlayerData pd = play.Find<PlayerData>();
			PlayerController pc = play.Find<PlayerController>();
			// Read before the clicks because the money button is found by its label, which embeds
			// the current value, as in "money = 250".
			int money = pc.money;
			// Each watched-field button is addressed by its label text with the value it shows at
			// that moment, so a path only matches while that value is unchanged.
			shown = play.Run("click Console/Timescale = 1.00/btnIncrease", "click Console/healthCurrent = 100.00/btnDecrease",
				"click Console/money = " + money + "/btnIncrease", "click Console/useFulness = true/btnIncrease", "click Console/Level up/btn",
				"click Console/Change mode/btn", "wait 0.6", "show Console");
			// Worked through: Timescale 1.00 plus one increase gives 1.5, money rises by 100, the
			// increase on the bool flips useFulness to false, and Level up leaves playerLVL at 2.
			Assert.True(Time.timeScale == 1.5f && pc.money == money + 100 && !pd.useFulness && pd.playerLVL == 2);
			Assert.Contains("\"Timescale = 1.50\"", shown);
			Assert.Contains("\"maxEnergyText = I am tired\"", shown);
			// Health is lowered by the button and keeps changing during the 0.6 s wait, so the
			// pattern accepts anything from 80.00 to 99.99 after the double space.
			Assert.Matches("\"healthCurrent =  [89]\\d\\.\\d\\d\"", shown);
			// Frame time and fps vary from run to run, so only the shape "12.3 ms (81 fps)" is
			// checked.
			Assert.Matches("\"\\d+\\.\\d ms \\(\\d+ fps\\)\"", shown);
			// After Change mode the hello entry that the timed view had dropped is listed again.
			Assert.Contains("\"Hello from the console// time: 1", shown);
		}
	}

	[Fact]
	public void ConsoleFiltersKeepsErrorsOnlySavesItsLogsAndStillListensAfterAReload()
	{
		using (Play play = new Play())
		{
			play.Begin();
			Console console = play.Find<Console>();
			// With filter "keep", only messages containing that text reach the view, so "drop
			// this" must be absent.
			Set(console, "filter", "keep");
			Debug.Log("drop this");
			Debug.Log("keep this");
			// writeOnlyError then drops the warning even though it matches the filter, while the
			// error is still kept.
			Set(console, "writeOnlyError", true);
			Debug.LogWarning("keep the warning");
			Debug.LogError("keep the error");
			string shown = play.Run("show Console/Scroll Log View");
			Assert.Contains("\"keep this// time:", shown);
			Assert.Contains("\"keep the error// time:", shown);
			Assert.False(shown.Contains("drop this") || shown.Contains("warning"));

			// Both settings are cleared so the next 120 lines all reach the saved log.
			Set(Set(console, "filter", ""), "writeOnlyError", false);
			for (int i = 0; i < 120; i++) Debug.Log("line " + i);
			// The saved count stops at 101 even after 120 more lines.
			Assert.Equal(101, PlayerPrefs.GetInt("Console_logCount"));
			string last = PlayerPrefs.GetString("Console_log100");
			Assert.StartsWith("line 11", last);

			// Reloading through the menu checks that the console still receives log messages
			// afterwards.
			play.Find<GameController>().LoadMenu();
			shown = play.Run("wait 1", "click Start", "wait 1", "click Console/Say hello/btn", "show Console/Scroll Log View");
			Assert.Contains("\"Hello from the console", shown);
			// The saved line is absent from the timed view after the reload but appears once
			// Change mode switches the view, so that mode reads the saved history.
			Assert.DoesNotContain(last, shown);
			Assert.Contains("\"" + last + "\"", play.Run("click Console/Change mode/btn", "show Console/Scroll Log View"));
		}
	}

	[Fact]
	public void IntroShowsItsPagesThenTheGameAndTheTutorialOnce()
	{
		using (Play play = new Play())
		{
			// Help opens the intro after the game has started, and the first page is dumped at
			// once.
			string shown = play.Run("click Start", "wait 1", "click Help", "show Intro");
			GameController gc = play.Find<GameController>();
			Assert.Contains("Page1/Text: \"Gather wood and stone\"", shown);
			// While the intro is showing, the game GUI and the joystick canvas are both off.
			Assert.False(gc.ScreenGameGUI.activeSelf || gc.joy.GetComponent<Canvas>().enabled);
			// Without input, the intro moves from page 1 to page 2 within 4.5 seconds.
			Assert.Contains("Page2/Text", play.Run("wait 4.5", "show Intro"));
			Assert.Contains("Page3/Text", play.Run("click Skip", "show Intro"));
			Assert.NotNull(play.Find<PlayIntro>());

			// Skip on the last page closes the intro and, the first time only, opens the tutorial.
			shown = play.Run("click Skip", "show Tutor");
			Assert.Contains("Tutor:\n  Text:", shown);
			Assert.True(!gc.intro.activeSelf && gc.ScreenGameGUI.activeSelf);
			// The PlayIntro and blur components are destroyed, not just disabled.
			Assert.Null(play.Find<PlayIntro>());
			Assert.Null(play.Find<UnityStandardAssets.ImageEffects.BlurOptimized>());
			// The tutorial pauses the game with timeScale 0 and records the string "true" under
			// "tutor" in PlayerPrefs.
			Assert.Equal(0, Time.timeScale);
			Assert.Equal("true", PlayerPrefs.GetString("tutor"));

			play.Run("click CloseTutor");
			Assert.Equal(1, Time.timeScale);
			Assert.True(gc.joy.GetComponent<Canvas>().enabled);
			// Equal on the whole dump proves that only page 1 is present on the second viewing.
			Assert.Equal("Intro:\n  Page1/Text: \"Gather wood and stone\"\n", play.Run("click Help", "show Intro"));
			Assert.Equal("Intro:\n  Page2/Text: \"Craft tools, build a shelter\"\n", play.Run("wait 4.5", "show Intro"));
			// With "tutor" already stored, skipping through the pages closes the intro without
			// opening the tutorial, and time stays at 1.
			play.Run("click Skip", "click Skip");
			Assert.True(!gc.intro.activeSelf && !gc.tutor.activeSelf && gc.ScreenGameGUI.activeSelf);
			Assert.Equal(1, Time.timeScale);
		}
	}

	[Fact]
	public void SignpostShowsItsButtonInItsZoneAndTheTapPointsTheWay()
	{
		using (Play play = new Play())
		{
			play.Begin();
			GameObject glow = play.Named("Glow");
			Assert.Contains("Read is hidden", play.Run("show Read"));
			// Entering the zone at (-20, 1, 40) shows the button, which is empty of text, and the
			// 0.1 s wait lets the zone check run first.
			Assert.Contains("Read: nothing shown", play.Run("goto -20 1 40", "wait 0.1", "show Read"));
			Assert.True(glow.activeSelf);
			Pointer pointer = play.Find<Pointer>();
			play.Run("click Read", "wait 0.1");
			Assert.True(play.Named("CameraPointer").activeSelf && play.Named("PointerMark").activeSelf);
			Vector3 to = play.Named("Treasure").transform.position - pointer.transform.position;
			// Precision 1 makes xUnit compare the angles rounded to one decimal place. The yaw
			// must match the direction from the pointer to Treasure.
			Assert.Equal(Quaternion.LookRotation(to, Vector3.up).eulerAngles.y, pointer.transform.eulerAngles.y, 1);
			// Pointer and camera are both pitched to 90 degrees.
			Assert.Equal(90, pointer.transform.eulerAngles.x, 1);
			Assert.Equal(90, play.Named("CameraPointer").transform.eulerAngles.x, 1);

			// Leaving for the origin hides the button and switches the glow off, and coming back
			// shows the button again.
			Assert.Contains("Read is hidden", play.Run("goto 0 1 0", "wait 0.1", "show Read"));
			Assert.False(glow.activeSelf);
			Assert.Contains("Read: nothing shown", play.Run("goto -20 1 40", "wait 0.1", "show Read"));
		}
	}

	[Fact]
	public void SoundManagerMakesASourcePerClipAndPlaysPlacesAndSetsVolumeByName()
	{
		using (Play play = new Play())
		{
			play.Begin();
			SoundManager sm = SoundManager.Instance;
			Transform placed = GameObject.Find("Sounds").transform;
			// Source looks under the manager first and then under the Sounds object, so a clip is
			// found whether or not PlaySoundAt moved it there.
			AudioSource Source(string name) => (sm.transform.Find(name) ?? placed.Find(name)).GetComponent<AudioSource>();
			// One child AudioSource exists per configured clip, three in this scene.
			Assert.Equal(3, sm.transform.childCount);
			Assert.True(Source("Ambient").loop && Source("Ambient").volume == 0.5f);
			sm.PlaySound("Click");
			sm.PlaySoundAt("Eat", placed);
			sm.SetVolume("Click", 0.3f);
			Assert.True(Source("Click").isPlaying && Source("Eat").isPlaying && Source("Click").volume == 0.3f);
			// Passing false stops the clip instead of playing it.
			sm.PlaySound("Click", false);
			Assert.False(Source("Click").isPlaying);
			// An unknown name in each of the three methods logs "Cant find object" instead of
			// throwing, which gives the three trailing lines checked below.
			sm.PlaySound("Thunder");
			sm.PlaySoundAt("Thunder", placed);
			sm.SetVolume("Thunder", 1);
			Assert.EndsWith("Cant find object\nCant find object\nCant find object\n", play.Output.ToString());
		}
	}

	[Fact]
	public void ConfirmDialogRunsTheLastCallbacksGivenAndHides()
	{
		using (Play play = new Play())
		{
			play.Begin();
			string ran = "";
			ModalWindow.Instance.ShowWindow("First?", () => ran += "accept 1 ", () => ran += "deny 1 ");
			// The second call replaces both callbacks. Because it passes no deny callback, Deny
			// runs nothing, and the first window's deny callback is not run either.
			ModalWindow.Instance.ShowWindow("Second?", () => ran += "accept 2 ");
			Assert.Contains("ConfirmWindow:\n  Warning: \"Second?\"", play.Run("show ConfirmWindow", "click Deny"));
			Assert.Equal("", ran);
			Assert.False(play.Named("ConfirmWindow").activeSelf);
			ModalWindow.Instance.ShowWindow("Third?", () => ran += "accept 3 ", () => ran += "deny 3 ");
			play.Run("click Deny");
			// Fourth's accept opens Fifth, yet the window ends hidden and Fifth's accept never
			// runs. The dialog therefore hides after running the callback, closing the window that
			// callback had just opened.
			ModalWindow.Instance.ShowWindow("Fourth?", () => ModalWindow.Instance.ShowWindow("Fifth?", () => ran += "accept 5 "));
			play.Run("click Accept");
			Assert.Equal("deny 3 ", ran);
			Assert.False(play.Named("ConfirmWindow").activeSelf);
		}
	}

	[Fact]
	public void HudTextsFallFadeAndGoAndStatusIconsFollowTheStats()
	{
		using (Play play = new Play())
		{
			GameController gc = play.Begin("click Inventory", "click CloseInventory");
			PlayerData pd = gc.playerData;
			// Wearing all five armour pieces before the hit keeps health within the range matched
			// below.
			foreach (ItemType t in new[] { ItemType.YHat, ItemType.YBody, ItemType.YHands, ItemType.YLags, ItemType.YSteps })
			{
				gc.LootTheItem(t, 1, true);
				gc.Wear(t);
			}
			// The hit spawns a "Hit: " text as the first child of FloatedText.
			pd.ChangeHealth(-50);
			Transform floated = play.Named("FloatedText").transform;
			Text hit = floated.GetChild(0).GetComponent<Text>();
			Assert.StartsWith("Hit: ", hit.text);
			float y = hit.transform.position.y;
			gc.ShowDelta(-2.5f);
			gc.LootTheItem(ItemType.Wood, 3);
			string shown = play.Run("wait 1", "show DeltaText", "show LootJournal", "show HealthBar", "show StatusIcons");
			// After one second the hit text has moved 20 units down and its alpha has halved.
			Assert.Equal(y - 20, hit.transform.position.y, 1);
			Assert.Equal(0.5f, hit.color.a, 1);
			Assert.Contains("DeltaText:\n  \"-2.5\"", shown);
			Assert.Contains("\"Wood +3\"", shown);
			// With the armour worn, the 50 damage lands only in part, so the fill is matched as
			// 0.5x to 0.7x and the value as 50 to 79.
			Assert.Matches("HealthBar:\n  Fill: fill 0\\.[5-7]\\d\n  Value: \"[5-7]\\d\"", shown);
			Assert.Contains("StatusIcons: nothing shown", shown);

			// Low fulness is what switches the Hungry icon on, both in the HUD and in the
			// inventory's status list.
			pd.fulnessCurrent = 10;
			shown = play.Run("wait 2.1", "show DeltaText", "show LootJournal", "show StatusIcons", "click Inventory", "show Statuses");
			// By 3.1 s the floating text has been destroyed and the delta and journal lines are
			// gone.
			Assert.Equal(0, floated.childCount);
			Assert.Contains("DeltaText is hidden", shown);
			Assert.DoesNotContain("Wood +3", shown);
			Assert.Contains("StatusIcons:\n  Hungry: image Hungry\n", shown);
			Assert.Contains("Statuses:\n  Hungry/Icon: image Hungry\n  Hungry/Text: \"Hungry\"\n", shown);
			Assert.DoesNotContain("All right", shown);
		}
	}

	[Fact]
	public void EffectsPlayFadeStopAndGoOnTime()
	{
		using (Play play = new Play())
		{
			play.Run("click Start");
			GameController gc = play.Find<GameController>();
			GameObject firework = play.Named("Firework(Clone)"), hint = play.Named("Hint");
			ParticleSystem sparks = firework.GetComponent<ParticleSystem>(), flare = play.Find<FireFlare>().GetComponent<ParticleSystem>();
			Assert.False(play.Named("Loading").activeSelf);
			Assert.True(sparks.isPlaying);
			// While paused for 4.9 s, the hint stays up and the firework keeps playing.
			gc.SetPause(true);
			play.Run("wait 4.9");
			Assert.True(hint.activeSelf && sparks.isPlaying);
			gc.SetPause(false);
			WeaponFlash flash = play.Find<WeaponFlash>();
			Light light = flash.GetComponent<Light>();
			Assert.Equal(0, light.intensity);
			// Switched off and on, as a weapon's model is when weapons change, the flash keeps its light.
			flash.gameObject.SetActive(false);
			flash.gameObject.SetActive(true);
			flash.Show();
			play.Find<FireFlare>().Show();
			// Started at the same moment as the flash, so the fader's progress can be read at the
			// same waits.
			gc.simpleFader.StartFade(Color.red, 1, 1);
			// Show sets the flash tint to full alpha at once.
			Assert.Equal(1, flash.GetComponent<MeshRenderer>().material.GetColor("_TintColor").a);
			play.Run("wait 0.06");
			Assert.InRange(light.intensity, 0.5f, 1.5f);
			Assert.True(flare.isPlaying);
			play.Run("wait 0.44");
			// By 0.5 s the flash light is out, the flare has stopped and the hint has gone.
			Assert.True(light.intensity <= 0);
			Assert.False(flare.isPlaying || hint.activeSelf);
			Assert.Equal(0.5f, gc.simpleFader.GetComponent<Image>().color.a, 1);
			play.Run("wait 0.6");
			// The fader is half transparent at 0.5 s and fully clear, black with alpha 0, by 1.1
			// s.
			Assert.Equal(new Color(0, 0, 0, 0), gc.simpleFader.GetComponent<Image>().color);
			Assert.False(sparks.isPlaying);
			Assert.True(firework != null);
			play.Run("wait 1");
			// Unity's overloaded == reports a destroyed object as null, so this shows that the
			// firework was destroyed about a second after its sparks stopped.
			Assert.True(firework == null);
			Weapon axe = gc.weaponController.GetWeapon(ItemType.Axe);
			axe.isEnchanted = true;
			gc.Equip(ItemType.Axe);
			// Equipping an enchanted axe turns on emission of the shared magic particles and
			// parents them under the axe model.
			ParticleSystem magic = MagicWeaponParticles.Instance.GetComponent<ParticleSystem>();
			Assert.True(magic.emission.enabled);
			Assert.Equal(axe.weaponModelObject.transform, magic.transform.parent);
		}
	}

	[Fact]
	public void FrameHelpersFlickerScrollSwayAndHideFarDecor()
	{
		using (Play play = new Play())
		{
			play.Begin();
			FireLightScript fire = play.Find<FireLightScript>();
			Transform palm = play.Named("Palm(Clone)").transform;
			Material clouds = play.Named("Clouds(Clone)").GetComponent<Renderer>().sharedMaterial;
			float pitch = palm.eulerAngles.x, offset = clouds.GetTextureOffset("_MainTex").x;
			// Five samples 0.1 s apart, each checked against the light's bounds. More than one
			// distinct value shows that the intensity changes.
			float[] flicker = Enumerable.Range(0, 5).Select(i => { play.Run("wait 0.1"); return fire.fireLight.intensity; }).ToArray();
			Assert.All(flicker, f => Assert.InRange(f, fire.minIntensity, fire.maxIntensity));
			Assert.True(flicker.Distinct().Count() > 1);
			// Over those five waits, totalling 0.5 s, the clouds' offset has advanced by 0.05,
			// compared to three decimals.
			Assert.Equal(offset + 0.05f, clouds.GetTextureOffset("_MainTex").x, 3);
			Assert.NotEqual(pitch, palm.eulerAngles.x);

			GameObject near = play.Named("NearShell"), far = play.Named("FarShell");
			// Waits 2.5 s so that the near and far decor states are in place before they are
			// checked.
			play.Run("wait 2.5");
			Assert.True(near.activeSelf && !far.activeSelf);
			// At x = 290 the roles are reversed: the far shell is shown and the near shell is
			// hidden.
			play.Run("goto 290 1 40", "wait 0.1");
			Assert.True(!near.activeSelf && far.activeSelf);
		}
	}

	[Fact]
	public void StartHelpersSpawnPickAndSetUp()
	{
		using (Play play = new Play())
		{
			play.Begin();
			GameObject palm = play.Named("Palm(Clone)");
			// The palm's mesh is one of three variants.
			Assert.Contains(palm.GetComponent<MeshFilter>().sharedMesh.name, new[] { "Palm1", "Palm2", "Palm3" });
			Assert.Null(palm.GetComponent<RandomMaterial>().target.sharedMaterial);
			Assert.True(play.Named("NoAds").activeSelf);
			play.Find<GameController>().tutor.SetActive(true);
			Scrollbar scroll = play.Named("TutorScroll").GetComponent<Scrollbar>();
			// Any size set on the tutorial scrollbar is back to 0 after a short wait while the
			// tutorial is open.
			scroll.size = 0.5f;
			play.Run("wait 0.1");
			Assert.Equal(0, scroll.size);
		}
	}
}
