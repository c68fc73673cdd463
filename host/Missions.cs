// The mission scenes, one per mission type, loaded additively on top of the map by MapProperty: LevelProperty
// (times, money for 3..0 stars, start and destination) and what the mission's path needs — checkpoints, cops,
// the pursuit car, traffic, the tutorial — placed on the map's waypoint grid.
using System;
using UnityEngine;
using UnityEngine.UI;
using static GameHost.SceneKit;
using Kind = CheckpointTrigger.CheckpointProperty;

namespace GameHost
{
	static class Missions
	{
		public static void Register()
		{
			int index = 6;
			Action<string, Action> scene = (name, build) => Host.RegisterScene(name, index++, build);
			for (int level = 1; level <= 3; level++) {
				int tutorial = level;
				scene("Mission_Tutorial" + level, () => Tutorial(tutorial));
			}
			scene("Mission_OnePoint", OnePoint);
			scene("Mission_Progressive", Progressive);
			scene("Mission_PointsThenPursuit", PointsThenPursuit);
			scene("Mission_Chase", Chase);
			scene("Mission_Pursuit", Pursuit);
			scene("Mission_Traffic", Traffic);
			scene("Mission_EndlessChase", EndlessChase);
			scene("Mission_EndlessPursuit", EndlessPursuit);
		}

		// ---- the missions ----

		/// <summary>Tutorial missions 0-2 of stage 0: one checkpoint, GameTutorial at level 1..3, no damage.</summary>
		static void Tutorial(int level)
		{
			Level(60, 40, Checkpoint(Kind.Onepoint, At(0, 1)).transform, true).money = new[] { 500, 300, 200, 100 };
			Add<GameTutorial>("GameTutorial", null).TUTORIAL_LEVEL = level;
		}

		static void OnePoint()
		{
			Level(60, 35, Checkpoint(Kind.Onepoint, At(1, 1)).transform);
		}

		/// <summary>Three points in turn; reaching the first sets its cop chasing (no ChaseLevelManager here).</summary>
		static void Progressive()
		{
			Transform[] points = Points(At(0, 1), At(1, 1), At(2, 2));
			Cops(points[0], Cop("PoliceCar1", At(3, 1), -90));
			Level(90, 60, Checkpoint(Kind.Progressive, points[0].position, points).transform);
		}

		/// <summary>Two points (the second sets a cop chasing), then the last one starts the car to hit: the arrow
		/// turns to it, and wrecking it wins.</summary>
		static void PointsThenPursuit()
		{
			Transform[] points = Points(At(0, 1), At(1, 1), At(1, 2));
			Cops(points[1], Cop("PoliceCar1", At(3, 1), -90));
			Cops(points[2], PursuitCar(At(1, 3), 90, null, Maps.WP[3, 3], Maps.WP[3, 0]));
			Level(120, 80, Checkpoint(Kind.PointsThenPursuit, points[0].position, points).transform);
		}

		/// <summary>Two points; the first starts two cops (NewChaseFollowAI), whom ChaseLevelManager gives minimap
		/// blips; the first waits behind a building, out of the hero's sight. An older cop (FollowAI on a VehicleParent)
		/// chases from the start until it stops at "CarStop".</summary>
		static void Chase()
		{
			Transform[] points = Points(At(0, 1), At(2, 2));
			Cops(points[0], Cop("PoliceCar1", At(1, 2), 180), Cop("PoliceCar2", At(0, 3), 180));
			ChaseManager();
			FollowAICop(At(3, 1), -90, At(2, 1));
			Level(90, 60, Checkpoint(Kind.Progressive, points[0].position, points).transform);
		}

		/// <summary>The car to hit drives its route (north, east, south); wreck it before it gets through, or lose.</summary>
		static void Pursuit()
		{
			PoliceCarController target = PursuitCar(At(0, 1), 0, null, Maps.WP[0, 3], Maps.WP[3, 3], Maps.WP[3, 0]);
			Level(90, 60, target.transform);
		}

		/// <summary>One point up the road; a car ahead drives from the start (near misses), two more wait for the
		/// hero's "FrontDetection" to reach the traffic trigger. A dustbin ("Props") by the road.</summary>
		static void Traffic()
		{
			TrafficCar("TrafficCar0", new Vector3(3, 0, 20), Maps.WP[0, 1]);
			TrafficTrigger(new Vector3(0, 0, 60), TrafficCar("TrafficCar1", new Vector3(3, 0, 100), Maps.WP[0, 2]),
				TrafficCar("TrafficCar2", new Vector3(-3, 0, 140), Maps.WP[0, 2]));
			GameObject bin = Make("Dustbin");
			bin.tag = "Props";
			bin.AddComponent<BoxCollider>();
			bin.transform.position = new Vector3(6, 0, 50);
			Level(60, 40, Checkpoint(Kind.Onepoint, At(0, 3)).transform);
		}

		/// <summary>The endless mode of stages 0 and 2: the checkpoint jumps to a random waypoint at each drop and adds time;
		/// every third drop ChaseLevelManager sends one more waiting cop. Two start places, picked at random.</summary>
		static void EndlessChase()
		{
			ChaseManager(Cop("PoliceCar1", At(3, 0), -90), Cop("PoliceCar2", At(3, 3), 180), Cop("PoliceCar3", At(0, 3), 90));
			TrafficCar("TrafficCar0", new Vector3(3, 0, 20), Maps.WP[0, 1]);
			CheckpointTrigger ck = Checkpoint(Kind.Endless, At(1, 1));
			LevelProperty lp = Level(30, 0, ck.transform);
			lp.multipleStartPoints = true;
			lp.endlessStartPositions = new[] { lp.carStartPosition, Point("EndlessStart2", new Vector3(3 * Maps.Spacing, 0, 3 * Maps.Spacing + 30), 180) };
			lp.endlessFirstTarget = new[] { Point("EndlessTarget1", At(1, 1), 0), Point("EndlessTarget2", At(2, 2), 0) };
		}

		/// <summary>Stage 1's endless mode: the car to hit roams the graph; each wreck respawns it two waypoints on,
		/// pays and adds 50 s. Its "PursuitTrigger" (EndlessPursuit) rides along with it.</summary>
		static void EndlessPursuit()
		{
			PoliceCarController target = PursuitCar(At(0, 1), 0, Checkpoint(Kind.EndlessPursuit, At(0, 1)));
			Level(60, 0, target.transform);
		}

		// ---- the parts ----

		static Vector3 At(int i, int j)
		{
			return Maps.WP[i, j].position;
		}

		static Transform Hero
		{
			get { return HeroCarProperty.instance ? HeroCarProperty.instance.transform : null; }
		}

		/// <summary>LevelProperty: time limit, three-star time, money for 3, 2, 1, 0 stars; the car starts 30 m
		/// south of the first waypoint, facing north.</summary>
		static LevelProperty Level(float time, float threeStar, Transform destination, bool tutorial = false)
		{
			LevelProperty lp = Add<LevelProperty>("LevelProperty", null);
			lp.levelTime = time;
			lp.timeThreeStar = threeStar;
			lp.money = new[] { 1000, 600, 300, 100 };
			lp.tutorialLevel = tutorial;
			lp.carStartPosition = Point("StartPoint", new Vector3(0, 0, -30), 0, lp.transform);
			lp.destinationTarget = destination;
			lp.endlessStartPositions = new Transform[0];
			lp.endlessFirstTarget = new Transform[0];
			return lp;
		}

		/// <summary>The one moving trigger of a mission (tag "Destination", so cops drive through it); its first child
		/// is the particle effect.</summary>
		static CheckpointTrigger Checkpoint(Kind kind, Vector3 at, params Transform[] points)
		{
			GameObject go = Make(kind == Kind.EndlessPursuit ? "PursuitTrigger" : "Checkpoint");
			go.tag = "Destination";
			go.AddComponent<SphereCollider>().isTrigger = true;
			Add<ParticleSystem>("Particle", go.transform);
			go.transform.position = at;
			CheckpointTrigger ck = go.AddComponent<CheckpointTrigger>();
			ck.type = kind;
			ck.checkPointArray = points;
			if (points.Length > 0)
				ck.flagPoints = points[0].parent;
			return ck;
		}

		static Transform[] Points(params Vector3[] at)
		{
			Transform parent = Make("CheckPoints").transform;
			Transform[] points = new Transform[at.Length];
			for (int i = 0; i < at.Length; i++)
				points[i] = Point("Point" + (i + 1), at[i], 0, parent);
			return points;
		}

		static void Cops(Transform point, params PoliceCarController[] cars)
		{
			point.gameObject.AddComponent<EnableCopCars>().policeCars = cars;
		}

		static void ChaseManager(params PoliceCarController[] waiting)
		{
			ChaseLevelManager m = Add<ChaseLevelManager>("ChaseLevelManager", null);
			m.waitingCars = waiting;
			m.blips = GameplayScenes.copBlips;
		}

		/// <summary>A car made at the origin, its parts built, set in its place (children keep their local places).</summary>
		static T Place<T>(T car, Vector3 at, float yaw) where T : Component
		{
			car.transform.position = at;
			car.transform.eulerAngles = new Vector3(0, yaw, 0);
			return car;
		}

		/// <summary>What the two kinds of PoliceCarController car share: body, wheels, brake lights, the
		/// "frontCollider" and the look-ahead trigger "RotationHandler".</summary>
		static PoliceCarController CarBase(string name, string tag)
		{
			GameObject go = Make(name);
			go.tag = tag;
			PoliceCarController pc = go.AddComponent<PoliceCarController>();
			pc.rb = go.AddComponent<Rigidbody>();
			go.AddComponent<BoxCollider>();
			pc.carBody = Make("Car_Body", go.transform).transform;
			pc.wheel = Array.ConvertAll(wheelNames, n => Make(n, go.transform));
			pc.lightsOn = Make("LightsOn", go.transform);
			pc.lightOnRest = Make("LightsRest", go.transform);
			HeroCar.Part(go, "frontCollider", new Vector3(0, 0.5f, 2.3f), false);
			HeroCar.Part(go, "RotationHandler", new Vector3(0, 0.5f, 3.5f), true).AddComponent<NewPoliceCarRotationHandler>();
			return pc;
		}

		/// <summary>A cop (tag "Police") chasing the hero car with NewChaseFollowAI, lights and siren.</summary>
		static PoliceCarController Cop(string name, Vector3 at, float yaw)
		{
			PoliceCarController pc = CarBase(name, "Police");
			NewChaseFollowAI ai = pc.gameObject.AddComponent<NewChaseFollowAI>();
			ai.target = Hero;
			ai.viewBlockMask.value = 1 << Maps.BuildingLayer;
			pc.gameObject.AddComponent<NewDamageReceiverPolice>();
			Fill(pc.gameObject.AddComponent<LightBlink>()).sirenSound.clip = new AudioClip { name = "siren", length = 1 };
			return Place(pc, at, yaw);
		}

		/// <summary>The car to hit (tag "PursuitCar"): three hits wreck it. It drives the route, one waypoint
		/// choice per step, unless endless is given (then it roams the graph and respawns).</summary>
		static PoliceCarController PursuitCar(Vector3 at, float yaw, CheckpointTrigger endless, params VehicleWaypoint[] route)
		{
			PoliceCarController pc = CarBase("PursuitCar", "PursuitCar");
			pc.pursuitCar = true;
			pc.healthPursuitCar = 3;
			pc.explosionPursuitCar = Add<ParticleSystem>("Explosion", pc.transform);
			pc.ckPtTriggerPursuit = endless;
			GameObject bar = Make("HealthBar", pc.transform);
			bar.AddComponent<PursuitHealthBarRotation>().canvasRect = bar.transform;
			pc.healthSlider = Add<Slider>("healthSlider", bar.transform);
			pc.healthSlider.value = 1;
			bar.transform.localPosition = new Vector3(0, 2.5f, 0);
			NewPursuitFollowAI ai = pc.gameObject.AddComponent<NewPursuitFollowAI>();
			ai.viewBlockMask.value = 1 << Maps.BuildingLayer;
			Transform path = Make("PursuitPath").transform;
			ai.targetsWayPointPath = new pursuitSetOfWayPoints[route.Length];
			for (int k = 0; k < route.Length; k++) {
				ai.targetsWayPointPath[k] = Add<pursuitSetOfWayPoints>("Step" + (k + 1), path);
				ai.targetsWayPointPath[k].pointOptions = new[] { route[k] };
			}
			return Place(pc, at, yaw);
		}

		/// <summary>The older cop: a VehicleParent driven by FollowAI toward the hero car, with DamageReceiverPolice,
		/// PoliceCarRotationHandler and OtherCarDetection, which brakes it at the "CarStop" marker.</summary>
		static void FollowAICop(Vector3 at, float yaw, Vector3 carStop)
		{
			GameObject go = Make("FollowAICar");
			go.tag = "Police";
			Rigidbody rb = go.AddComponent<Rigidbody>();
			go.AddComponent<BoxCollider>();
			VehicleParent vp = go.AddComponent<VehicleParent>();
			vp.rb = rb;
			vp.topSpeed = 20;
			go.AddComponent<FollowAI>().target = Hero;
			go.AddComponent<BasicInput>().enabled = false;	// the player's input never drives it
			go.AddComponent<DamageReceiverPolice>();
			HeroCar.Part(go, "frontcollider", new Vector3(0, 0.5f, 2.3f), false);
			HeroCar.Part(go, "RotationHandler", new Vector3(0, 0.5f, 3.5f), true).AddComponent<PoliceCarRotationHandler>();
			HeroCar.Part(go, "OtherCarDetection", Vector3.zero, true).AddComponent<OtherCarDetection>();
			Place(go.transform, at, yaw);
			GameObject stop = Make("CarStop");
			stop.tag = "CarStop";
			stop.transform.position = carStop;
			stop.AddComponent<BoxCollider>().isTrigger = true;
		}

		/// <summary>A traffic car following the waypoint loop from first; its body is tagged "CarBody" for near misses.</summary>
		static FakeCarControlScriptVelocityBased TrafficCar(string name, Vector3 at, VehicleWaypoint first)
		{
			GameObject go = Make(name);
			FakeCarControlScriptVelocityBased car = go.AddComponent<FakeCarControlScriptVelocityBased>();
			car.rb = go.AddComponent<Rigidbody>();
			go.AddComponent<BoxCollider>();
			GameObject body = Make("Car_Body", go.transform);
			body.tag = "CarBody";
			body.AddComponent<BoxCollider>();
			car.carBody = body.transform;
			car.wheel = Array.ConvertAll(wheelNames, n => Make(n, go.transform));
			FollowWaypoint follow = go.AddComponent<FollowWaypoint>();
			follow.car = car;
			follow.currentTargetPoint = first;
			follow.wheels = Array.ConvertAll(car.wheel, w => w.transform);
			return Place(car, at, 0);
		}

		static void TrafficTrigger(Vector3 at, params FakeCarControlScriptVelocityBased[] cars)
		{
			GameObject go = Point("TrafficTriggerController", at, 0).gameObject;
			go.AddComponent<BoxCollider>().isTrigger = true;
			go.AddComponent<TrafficTriggerController>().trafficCars = cars;
		}
	}
}
