// The map scenes, one per stage (the third area of stage select is the third stage): MapProperty (which mission scene each mission loads), the waypoint graph, the
// ground and the buildings between the roads. StagesLoader loads one additively into Gameplay, and its MapProperty loads the mission on top.
using UnityEngine;
using static GameHost.SceneKit;

namespace GameHost
{
	static class Maps
	{
		/// <summary>LevelsMissionManager.stages as the inspector held them; StagesLoader renames stage 0 "Map_1WIndows".</summary>
		internal static readonly string[] Stages = { "Map_1", "Map_2", "Map_3" };

		/// <summary>The mission scene of each mission 0..14 of each stage; 14 is the stage's endless mode.</summary>
		static readonly string[][] missions = {
			new[] { "Mission_Tutorial1", "Mission_Tutorial2", "Mission_Tutorial3", "Mission_Progressive", "Mission_OnePoint",
				"Mission_PointsThenPursuit", "Mission_Traffic", "Mission_OnePoint", "Mission_Pursuit", "Mission_Chase",
				"Mission_Chase", "Mission_Pursuit", "Mission_PointsThenPursuit", "Mission_Pursuit", "Mission_EndlessChase" },
			new[] { "Mission_OnePoint", "Mission_Traffic", "Mission_Chase", "Mission_Pursuit", "Mission_Chase",
				"Mission_Progressive", "Mission_Traffic", "Mission_Chase", "Mission_OnePoint", "Mission_Pursuit",
				"Mission_Chase", "Mission_PointsThenPursuit", "Mission_Pursuit", "Mission_Pursuit", "Mission_EndlessPursuit" },
			new[] { "Mission_Traffic", "Mission_Chase", "Mission_OnePoint", "Mission_Pursuit", "Mission_Progressive",
				"Mission_Chase", "Mission_PointsThenPursuit", "Mission_Traffic", "Mission_Pursuit", "Mission_Chase",
				"Mission_OnePoint", "Mission_Chase", "Mission_PointsThenPursuit", "Mission_Pursuit", "Mission_EndlessChase" },
		};

		/// <summary>The waypoint graph of the map being played: a 4 x 4 grid of roads 120 apart, WP[i, j] at
		/// (120 i, 0, 120 j), linked to its grid neighbours; nextPoint runs one loop through all sixteen.</summary>
		internal static VehicleWaypoint[,] WP;
		internal const float Spacing = 120;
		/// <summary>The layer of the buildings, which block the cops' view (their viewBlockMask); the ground stays on layer 0.</summary>
		internal const int BuildingLayer = 8;

		// The loop of nextPoint links: up column 0, along row 3, then snaking back down to (1, 0) and (0, 0).
		static readonly int[,] loop = { { 0, 0 }, { 0, 1 }, { 0, 2 }, { 0, 3 }, { 1, 3 }, { 2, 3 }, { 3, 3 }, { 3, 2 },
			{ 2, 2 }, { 1, 2 }, { 1, 1 }, { 2, 1 }, { 3, 1 }, { 3, 0 }, { 2, 0 }, { 1, 0 } };

		public static void Register()
		{
			Host.RegisterScene("Map_1WIndows", 3, () => Build(0));
			Host.RegisterScene(Stages[1], 4, () => Build(1));
			Host.RegisterScene(Stages[2], 5, () => Build(2));
		}

		static void Build(int stage)
		{
			GameObject ground = Make("Terrain");
			ground.tag = "Ground";
			ground.AddComponent<BoxCollider>();
			ground.transform.localScale = new Vector3(500, 1, 500);
			Waypoints();
			// A building 80 m wide (20 m high, its box reaching under the ground) in the middle of each block between the roads.
			Transform buildings = Make("Buildings").transform;
			for (int i = 0; i < 3; i++)
				for (int j = 0; j < 3; j++) {
					GameObject b = Make("Building_" + i + "_" + j, buildings);
					b.layer = BuildingLayer;
					b.AddComponent<BoxCollider>();
					b.transform.position = new Vector3((i + 0.5f) * Spacing, 0, (j + 0.5f) * Spacing);
					b.transform.localScale = new Vector3(80, 40, 80);
				}
			// The chase camera follows the hero car, made by CarSettingsScript before StagesLoader loads this map.
			if (GameplayScenes.cameraControl && HeroCarProperty.instance)
				GameplayScenes.cameraControl.target = HeroCarProperty.instance.transform;
			Add<MapProperty>("MapProperty", null).missions = missions[stage];
		}

		static void Waypoints()
		{
			Transform all = Add<AllWayPoints>("AllWayPoints", null).transform;
			WP = new VehicleWaypoint[4, 4];
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++) {
					WP[i, j] = Add<VehicleWaypoint>("WP_" + i + "_" + j, all);
					WP[i, j].transform.position = new Vector3(i * Spacing, 0, j * Spacing);
					WP[i, j].radius = 5;
				}
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++) {
					VehicleWaypoint[] near = new VehicleWaypoint[4];
					int n = 0;
					if (i > 0) near[n++] = WP[i - 1, j];
					if (i < 3) near[n++] = WP[i + 1, j];
					if (j > 0) near[n++] = WP[i, j - 1];
					if (j < 3) near[n++] = WP[i, j + 1];
					WP[i, j].surroundingPoints = System.Array.FindAll(near, p => p != null);
				}
			for (int k = 0; k < 16; k++)
				WP[loop[k, 0], loop[k, 1]].nextPoint = WP[loop[(k + 1) % 16, 0], loop[(k + 1) % 16, 1]];
		}
	}
}
