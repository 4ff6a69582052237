using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Kit;

/// <summary>
/// Travel: on the z = -70 row a boat with its seat, the place beside it that leaving puts the player
/// at, and its enter and exit buttons, and a car and a plane boarded by touch and left by
/// ButtonExitFromVehicle; on the z = -100 row a ladder with a climb button at each end and two star
/// points whose stars fly to the map button. The map is the fog of war's point holder, with an icon
/// per map point and the fog mask over it; debug buttons count mission quests.
/// </summary>
static partial class GameScene
{
	static partial void Travel()
	{
		GameObject boat = Body("Boat", -20, 0.5f, new Vector3(2, 1, 4));
		VehicleBoat b = Add<VehicleBoat>(boat, v =>
		{
			v.inVehiclePosition = Obj("BoatSeat", boat, 0, 0.7f, 0).transform;
			v.outVehiclePosition = Obj("BoatSide", boat, 2, 0.5f, 0).transform;
			v.speed = 10;
			v.speedRot = 0.5f;
		});
		b.enterButton = Captioned(Playing, "EnterBoat", b, "Enter", caption: "Board").gameObject;
		b.exitButton = Captioned(Playing, "ExitBoat", b, "Exit", caption: "Leave boat").gameObject;
		b.exitButton.SetActive(false);

		Button exit = Captioned(Playing, "ButtonExitFromVehicle", caption: "Exit");
		exit.transform.localScale = Vector3.zero;
		GameObject car = Body("Car", 0, 0.75f, new Vector3(2, 1.5f, 4));
		car.transform.rotation = Quaternion.Euler(0, 90, 0);
		Wire(exit.onClick, Add<VehicleCar>(car, v =>
		{
			v.wheel = Obj("Wheel", car, 0, -0.5f, 1.2f).transform;
			v.playerPlace = Obj("CarSeat", car, 0, 0.6f, 0).transform;
			v.speed = 10;
			v.speedRot = 0.5f;
		}), "SetInCarFalse");
		GameObject plane = Body("Plane", 30, 1, new Vector3(6, 2, 6));
		Wire(exit.onClick, Add<VehicleAirplane>(plane, v =>
		{
			v.wheel = Obj("Wheel", plane, 0, -0.8f, 0).transform;
			v.playerPlace = Obj("PlaneSeat", plane, 0, 0.5f, 0).transform;
			v.speed = 20;
			v.speedRot = 30;
		}), "SetInCarFalse");

		GameObject ladder = Obj("Ladder", null, -40, 0, -100);
		Ladder l = Add<Ladder>(ladder, x =>
		{
			x.travelTime = 2;
			x.downPoint = Obj("LadderBottom", ladder, 0, 1, 0).transform;
			x.upPoint = Obj("LadderTop", ladder, 0, 6, 1).transform;
		});
		Wire(TapZone(l.downPoint.gameObject, Tap("ClimbUp", "Climb up"), 2).tapEvent, l, "StartTravel", false);
		Wire(TapZone(l.upPoint.gameObject, Tap("ClimbDown", "Climb down"), 2).tapEvent, l, "StartTravel", true);

		MissionController missions = Controller.missionController;
		GameObject quests = Obj("QuestDebug", Playing);
		foreach (Quest q in missions.missions.SelectMany(m => m.subMissions).Select(s => s.quest).Distinct())
			Captioned(quests, q.ToString(), missions, "CheckEvent_debug", (int)q);

		GameObject fogOfWar = Obj("FogOfWar", Canvas);
		FogOfWar fog = Add<FogOfWar>(fogOfWar, f => f.stats = Add<MapPointHolder>(Hidden("FogMap", fogOfWar)));
		MapPointHolder map = fog.stats;
		map.cx = map.cy = 0;
		map.sprites = Enum.GetNames(typeof(MapPointHolder.MapPointType)).Select(Art).ToArray();
		fog.maskSprite = Picture(map.gameObject, "FogMask");
		((RectTransform)fog.maskSprite.transform).sizeDelta = new Vector2(200, 200);
		map.pointsContainer = Obj("MapPoints", map.gameObject).transform;
		map.iconPrefab = Prefab("MapIcon");
		Add<Image>(map.iconPrefab);
		Captioned(map.gameObject, "CloseMap", map.gameObject, "SetActive", false, "Close");
		Button open = Captioned(Playing, "Map", map.gameObject, "SetActive", true);
		open.transform.localPosition = new Vector3(300, 200, 0);
		Add<MapaPoint>(Player, p => p.type = MapPointHolder.MapPointType.Player);

		GameObject star = Prefab("FlyingStar");
		Add<Image>(star, i => i.sprite = Art("Star"));
		Add<FlyingStar>(star, s => { s.speed = new AnimationCurve(new Vector2(0, 3), new Vector2(1, 1)); s.speedMultiplier = 4; });
		Add<FlyingStarSpawner>(Obj("StarSpawner", Playing), s => { s.starPrefab = star; s.starTarget = open.transform; });
		EventTrigger take = Tap("TakeStar", "Take star");
		StarPoint("BigStar", 1, 0, MapPointHolder.MapPointType.BigStar_Empty, take);
		StarPoint("SmallStar", 2, 20, MapPointHolder.MapPointType.SmallStar_Empty, take);
	}

	/// A vehicle on the z = -70 row: its trigger box and its body, slowed by drag.
	static GameObject Body(string name, float x, float y, Vector3 size)
	{
		GameObject go = Obj(name, null, x, y, -70);
		Trigger(go, size.x, size.y, size.z);
		Add<Rigidbody>(go, r => { r.useGravity = false; r.drag = 1; r.angularDrag = 1; });
		return go;
	}

	/// A star on the map at x on the z = -100 row: taking it fills its map point, sends a star to
	/// the map button and hides its zone.
	static void StarPoint(string name, int ident, float x, MapPointHolder.MapPointType empty, EventTrigger take)
	{
		GameObject go = Obj(name, null, x, 1, -100);
		MapaPoint mp = Add<MapaPoint>(go, m => m.type = empty);
		FlyingStarPoint p = Add<FlyingStarPoint>(go, f => { f.ident = ident; f.inactivePointType = empty; });
		ButtonTrigger t = TapZone(p.buttonTrigger = Obj(name + "Zone", go), take, 3);
		Wire(t.tapEvent, mp, "ChangeTo", (int)empty + 1);
		Wire(t.tapEvent, p, "ShowStar");
		Wire(t.tapEvent, p, "UpdateState");
	}
}
