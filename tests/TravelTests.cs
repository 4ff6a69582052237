/*
 * Drives the vehicles, the ladder, missions, the map, star pickups and the fog of war from fixed
 * spots in the scene. Begin starts a new game with a goto to the given place and returns the
 * player's transform, which the tests compare with seat and exit points. Vehicles are steered with
 * axis commands whose value stays set until it is set back to 0, so each drive step sets a value,
 * waits, then zeroes it.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
using Xunit;
using static Play;

/// <summary>
/// Travel: the boat, the car, the plane, the ladder, missions, the map, flying stars and the fog of
/// war, each played from a new game at the places the scene holds them.
/// </summary>
public class TravelTests
{
	/// <summary>
	/// The place string holds x y z for the goto that Begin passes to play.Begin.
	/// </summary>
	static Transform Begin(Play play, string place)
	{
		play.Begin("goto " + place);
		return play.Named("FPSController").transform;
	}

	[Fact]
	public void TheBoatSeatsThePlayerTheAxesDriveItAndExitGivesThePlayerBack()
	{
		using (Play play = new Play())
		{
			Transform player = Begin(play, "-20 1 -70");
			VehicleBoat boat = play.Find<VehicleBoat>();
			// One second forward and then one second turning moves the boat from z -70 to between
			// -65 and -60 and turns it 10 to 40 degrees.
			play.Run("click EnterBoat", "axis Vertical 1", "wait 1", "axis Vertical 0", "axis Horizontal 1", "wait 1", "axis Horizontal 0");
			Assert.True(boat.inVehicle);
			Assert.False(play.Named("Jump").activeSelf);
			Assert.False(play.Named("EnterBoat").activeSelf);
			// While seated, the walking controllers and the Jump and Enter buttons are off, and
			// the player sits exactly at the seat point.
			Assert.False(player.GetComponent<CharacterController>().enabled);
			Assert.False(player.GetComponent<FirstPersonController>().enabled);
			Assert.InRange(boat.transform.position.z, -65, -60);
			Assert.InRange(boat.transform.eulerAngles.y, 10, 40);
			Assert.Equal(boat.inVehiclePosition.position, player.position);

			play.Run("click ExitBoat");
			// Exit sets the player within 0.1 of the exit point. Walking away afterwards moves the
			// player and leaves the boat empty.
			Assert.InRange(Vector3.Distance(boat.outVehiclePosition.position, player.position), 0, 0.1f);
			play.Run("goto -20 1 -90", "axis Vertical 1", "wait 0.5", "axis Vertical 0");
			Assert.False(boat.inVehicle);
			Assert.True(play.Named("Jump").activeSelf && play.Named("EnterBoat").activeSelf);
			Assert.False(play.Named("ExitBoat").activeSelf);
			Assert.True(player.GetComponent<CharacterController>().enabled);
			Assert.InRange(player.position.z, -88, -80);
		}
	}

	[Fact]
	public void TouchingTheCarSeatsThePlayerTheAxesDriveItAndExitCoolsDownFiveSeconds()
	{
		using (Play play = new Play())
		{
			Transform player = Begin(play, "0 1 -70");
			VehicleCar car = play.Find<VehicleCar>();
			Transform exit = play.Named("ButtonExitFromVehicle").transform;
			// Touching the car seats the player at once, shows the exit button at full scale and
			// faces the player to 90.
			Assert.True(car.inCar);
			Assert.Equal(Vector3.one, exit.localScale);
			Assert.Equal(90, player.eulerAngles.y, 2);
			play.Run("axis Vertical 1", "wait 1", "axis Horizontal 1", "wait 1", "axis Vertical 0", "axis Horizontal 0");
			Assert.InRange(car.transform.position.x, 8, 20);
			Assert.InRange(car.transform.eulerAngles.y, 100, 130);
			Assert.Equal(car.playerPlace.position, player.position);

			float yaw = player.eulerAngles.y;
			// Exit hides the button at zero scale and keeps the player's yaw.
			play.Run("click ButtonExitFromVehicle");
			Assert.False(car.inCar);
			Assert.Equal(Vector3.zero, exit.localScale);
			Assert.Equal(yaw, player.eulerAngles.y, 2);
			// The car position is captured before walking away, so the test can return to the same
			// spot.
			string back = Goto(car.transform.position);
			play.Run("goto 0 1 -90", back);
			Assert.False(car.inCar);
			// Going straight back does not reseat the player. After the 5 s cooldown, touching the
			// car seats them again.
			play.Run("wait 5", "goto 0 1 -90");
			play.Run(Goto(car.transform.position));
			Assert.True(car.inCar);
		}
	}

	[Fact]
	public void ThePlaneSeatsThePlayerAndAfterLeavingThePlayerWalks()
	{
		using (Play play = new Play())
		{
			Transform player = Begin(play, "30 1 -70");
			VehicleAirplane plane = play.Find<VehicleAirplane>();
			// The plane seats the player on touch, and the player is at the seat point after 0.5
			// s.
			Assert.True(plane.inAirplane);
			Assert.False(player.GetComponent<CharacterController>().enabled);
			Assert.Equal(Vector3.one, play.Named("ButtonExitFromVehicle").transform.localScale);
			play.Run("wait 0.5");
			Assert.Equal(plane.playerPlace.position, player.position);

			// After leaving, the character controller is back and half a second of walking moves
			// the player.
			play.Run("click ButtonExitFromVehicle", "goto 30 1 -100", "axis Vertical 1", "wait 0.5", "axis Vertical 0");
			Assert.False(plane.inAirplane);
			Assert.True(player.GetComponent<CharacterController>().enabled);
			Assert.InRange(player.position.z, -98, -90);
		}
	}

	[Fact]
	public void VehicleAxesHaveDeadZonesAndTheCarSteersOnlyUnderThrottleAndReversesSlower()
	{
		using (Play play = new Play())
		{
			Begin(play, "-20 1 -70");
			Transform boat = play.Find<VehicleBoat>().transform;
			play.Run("click EnterBoat", "axis Vertical 0.25", "axis Horizontal 0.25", "wait 1", "axis Vertical 0", "axis Horizontal 0", "click ExitBoat");
			// Inputs of 0.25 on both axes leave the boat where it was and unturned, so small
			// inputs fall inside the dead zone.
			Assert.Equal(new Vector3(-20, 0.5f, -70), boat.position);
			Assert.Equal(0, boat.eulerAngles.y, 3);

			Transform car = play.Find<VehicleCar>().transform;
			play.Run("goto 0 1 -70", "axis Horizontal 1", "wait 1", "axis Horizontal 0");
			// Steering with no throttle keeps the car at yaw 90.
			Assert.Equal(90, car.eulerAngles.y, 3);
			play.Run("axis Vertical 1", "wait 1", "axis Vertical 0", "wait 5");
			float forward = car.position.x;
			play.Run("axis Vertical -1", "wait 1", "axis Vertical 0", "wait 5");
			// The car starts at x 0, so the forward run ends at x = forward. The reverse run then
			// covers 0.7 of that distance, which makes (forward - x)/forward equal 0.7.
			Assert.Equal(0.7f, (forward - car.position.x) / forward, 2);
		}
	}

	[Fact]
	public void TheLadderCarriesThePlayerUpAndDownOverTravelTimeWithoutGravity()
	{
		using (Play play = new Play())
		{
			Transform player = Begin(play, "-40 1 -100");
			Rigidbody body = player.GetComponent<Rigidbody>();
			Assert.True(play.Named("ClimbUp").activeSelf);
			play.Run("click ClimbUp", "wait 1");
			// After 1 s the player is part way up with gravity off. By 2.1 s they stand at the top
			// point with gravity back on and ClimbUp hidden.
			Assert.InRange(player.position.y, 3.3f, 3.8f);
			Assert.False(body.useGravity);
			play.Run("wait 1.1");
			Assert.Equal(new Vector3(-40, 6, -99), player.position);
			Assert.True(body.useGravity);
			Assert.False(play.Named("ClimbUp").activeSelf);
			play.Run("click ClimbDown", "wait 2.1");
			// ClimbDown takes the same 2.1 s to return to the base point.
			Assert.Equal(new Vector3(-40, 1, -100), player.position);
			Assert.True(play.Named("ClimbUp").activeSelf && body.useGravity);
		}
	}

	[Fact]
	public void QuestsCompleteTheCurrentMissionWhoseWindowShowsAndProgressIsSaved()
	{
		using (Play first = new Play())
		{
			Begin(first, "0 1 0");
			Assert.Contains("Missions:\n  Mission1/Text: \"Break a stone\"\n", first.Run("show Missions"));
			// Breaking a stone completes the first mission, and the window then shows the second.
			first.Run("click QuestDebug/DestroyStone", "click QuestDebug/CraftAxe");
			Assert.Contains("Missions:\n  Mission2/Text: \"Make an axe and cut a tree\"\n", first.Run("show Missions"));
			first.Run("click QuestDebug/DestroyTreeWithAxe", "click QuestDebug/CraftPickaxe");
			first.Autosave();
			first.Quit();

			using (Play second = new Play(first.SaveFolder))
			{
				Begin(second, "0 1 0");
				MissionController mc = second.Find<MissionController>();
				// currentMission counts from 0, so 2 is the third mission. The CraftPickaxe done
				// before the save is kept as one check on its first submission.
				Assert.Equal(2, mc.currentMission);
				Assert.Equal(1, mc.missions[2].subMissions[0].doneChecks);
				Assert.Contains("Missions:\n  Mission3/Text: \"Make a pickaxe and mine stone\"\n", second.Run("show Missions"));
				second.Run("click QuestDebug/CollectStoneWithPickaxe");
				Assert.Equal(3, mc.currentMission);
			}
		}
	}

	[Fact]
	public void LaterQuestsCountEarlyOnceEachAndTheLastMissionStaysShown()
	{
		using (Play play = new Play())
		{
			Begin(play, "0 1 0");
			MissionController mc = play.Find<MissionController>();
			// Quests for a later mission count before it is current. Crafting meat twice still
			// counts once, which gives 3 submissions done.
			play.Run("click QuestDebug/KillAnimal", "click QuestDebug/CraftCampfire", "click QuestDebug/CraftMeat", "click QuestDebug/CraftMeat");
			Assert.Equal(0, mc.currentMission);
			Assert.Equal(3, mc.missions[3].doneSubmissions);
			play.Run("click QuestDebug/DestroyStone", "click QuestDebug/CraftAxe", "click QuestDebug/DestroyTreeWithAxe", "click QuestDebug/CraftPickaxe", "click QuestDebug/CollectStoneWithPickaxe");
			Assert.Equal(3, mc.currentMission);
			// One stone broken while mission 3 is current moves to mission 4.
			play.Run("click QuestDebug/DestroyStone");
			Assert.Equal(4, mc.currentMission);
			Assert.Equal(1, mc.missions[0].doneSubmissions);
			foreach (string q in new[] { "CraftFishingrod", "CollectFish", "FryFish", "CraftFoundation", "CraftWall", "CraftRoof" })
				play.Run("click QuestDebug/" + q);
			Assert.Equal(5, mc.currentMission);
			// After the six quests the current mission is 5, and Mission6 stays in the window.
			Assert.Contains("Missions:\n  Mission6/Text: \"Build a house\"\n", play.Run("show Missions"));
		}
	}

	[Fact]
	public void TheMapDrawsAnIconPerPointAtItsPlaceAndThePlayerWithItsHeading()
	{
		using (Play play = new Play())
		{
			Transform player = Begin(play, "10 1 -20");
			player.rotation = Quaternion.Euler(0, 30, 0);
			MapPointHolder map = play.Find<FogOfWar>().stats;
			string shown = play.Run("click Map", "show FogMap");
			Assert.Contains("FogMask: image \n  MapPoints/MapIcon(Clone): image Player\n  MapPoints/MapIcon(Clone): image BigStar_Empty\n  MapPoints/MapIcon(Clone): image SmallStar_Empty", shown);
			Transform icons = play.Named("MapPoints").transform;
			// Icons sit at the world x and z multiplied by kx and ky. The player icon turns by
			// 360-30 = 330 for a yaw of 30.
			Assert.Equal(new Vector3(10 * map.kx, -20 * map.ky, 0), icons.GetChild(0).localPosition);
			Assert.Equal(330, icons.GetChild(0).localEulerAngles.z, 2);
			Assert.Equal(new Vector3(20 * map.kx, -100 * map.ky, 0), icons.GetChild(2).localPosition);

			MapaPoint big = play.Named("BigStar").GetComponent<MapaPoint>();
			// An unknown type name leaves the point as BigStar_Empty.
			big.ChangeTo("NoSuchType");
			Assert.Equal(MapPointHolder.MapPointType.BigStar_Empty, big.type);
			big.ChangeTo("BigStar_Full");
			shown = play.Run("click CloseMap", "goto 0 1 -50", "click Map", "show FogMap");
			Assert.Contains("MapPoints/MapIcon(Clone): image BigStar_Full", shown);
			// Reopening the map replaces the icons rather than adding to them: still 3 icons, with
			// the player's icon at its new spot.
			Assert.Equal(3, icons.childCount);
			Assert.Equal(new Vector3(0, -50 * map.ky, 0), icons.GetChild(0).localPosition);
		}
	}

	[Fact]
	public void TakingAStarSendsItFlyingToTheMapFillsThePointAndTheSaveKeepsIt()
	{
		using (Play first = new Play())
		{
			Begin(first, "0 1 -100");
			Assert.True(first.Named("TakeStar").activeSelf);
			// Taking the star fills the big point at once, hides its zone and button, and sends a
			// star object across the playing panel toward the Map button.
			first.Run("click TakeStar");
			GameObject star = first.Named("FlyingStar(Clone)");
			Assert.Equal(first.Named("PlayingPanel").transform, star.transform.parent);
			Assert.InRange(Vector3.Distance(star.transform.position, first.Named("Map").transform.position), 300, 355);
			Assert.Equal(MapPointHolder.MapPointType.BigStar_Full, first.Named("BigStar").GetComponent<MapaPoint>().type);
			Assert.False(first.Named("BigStarZone").activeSelf || first.Named("TakeStar").activeSelf);
			first.Run("wait 1.5");
			// The flying star is gone after 1.5 s.
			Assert.Null(first.Named("FlyingStar(Clone)"));
			first.Autosave();
			first.Quit();

			using (Play second = new Play(first.SaveFolder))
			{
				Begin(second, "0 1 0");
				// The save keeps the big star full with its zone off and leaves the small star
				// untouched.
				Assert.Equal(MapPointHolder.MapPointType.BigStar_Full, second.Named("BigStar").GetComponent<MapaPoint>().type);
				Assert.False(second.Named("BigStarZone").activeSelf);
				Assert.Equal(MapPointHolder.MapPointType.SmallStar_Empty, second.Named("SmallStar").GetComponent<MapaPoint>().type);
				Assert.True(second.Named("SmallStarZone").activeSelf);
			}
		}
	}

	[Fact]
	public void EveryUpdateTimeTheFogClearsAroundThePlayerOrTheNearestEdge()
	{
		using (Play play = new Play())
		{
			Begin(play, "0 1 0");
			FogOfWar fog = play.Find<FogOfWar>();
			float fill = fog.fillValue;
			// Pixel (15,15) starts covered with an alpha of 1.
			Assert.Equal(1, fog.mask.GetPixel(15, 15).a);
			play.Run("goto 100 1 -100", "wait 5");
			Assert.Equal(0, fog.mask.GetPixel(15, 15).a);
			// Five seconds at this spot clear 80 of the 4096 mask pixels, and staying put clears
			// no more.
			Assert.Equal(fill + 80 / 4096f, fog.fillValue, 5);
			fill = fog.fillValue;
			play.Run("wait 5");
			Assert.Equal(fill, fog.fillValue);
			// Far outside the map the fog still clears at the nearest edge: pixel (0,63) is
			// cleared and the fill grows.
			play.Run("goto 1000 1 1000", "wait 5");
			Assert.Equal(0, fog.mask.GetPixel(0, 63).a);
			Assert.True(fog.fillValue > fill);
		}
	}
}
