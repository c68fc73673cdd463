// Stand-in for the Unity engine: Application (legacy scene loading), Resources, Time, Input, Debug, Random,
// Screen/QualitySettings/RenderSettings, and the coroutine yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Application
	{
		/// <summary>Replaces the scene at the end of the frame (DontDestroyOnLoad objects stay).</summary>
		public static void LoadLevel(string name) { Engine.RequestLoad(Engine.FindScene(name, 0)); }
		public static void LoadLevel(int index) { Engine.RequestLoad(Engine.FindScene(null, index)); }

		/// <summary>Adds the scene at once; its Awake/OnEnable follow its builder (after the current scene's, if called from an Awake).</summary>
		public static void LoadLevelAdditive(string name) { Engine.LoadAdditive(Engine.FindScene(name, 0)); }

		public static void OpenURL(string url) { Host.Log("OpenURL: " + url); }
		public static void Quit() { Engine.quit = true; Host.Log("Application.Quit"); }
		public static int loadedLevel { get { return Engine.loadedLevel; } }
		public static string loadedLevelName { get { return Engine.loadedLevelName; } }
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate { get; set; } = -1;
	}

	public static class Resources
	{
		/// <summary>The prefab the host registered at path (outside any scene), or null.</summary>
		public static Object Load(string path) { return Engine.LoadPrefab(path); }
		public static void UnloadUnusedAssets() { }
	}

	/// <summary>Time moves only when the host steps a frame (1/60 s, scaled by timeScale).</summary>
	public static class Time
	{
		public static float deltaTime { get { return Engine.inFixed ? fixedDeltaTime : Engine.deltaTime; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float realtimeSinceStartup { get { return (float)Engine.realtime; } }
		public static float time { get { return (float)Engine.time; } }
		public static float timeScale { get { return Engine.timeScale; } set { Engine.timeScale = value; } }
	}

	public enum KeyCode { Escape = 27, Space = 32 }

	/// <summary>What the host pressed for the next frame, or holds.</summary>
	public static class Input
	{
		internal static HashSet<KeyCode> next = new HashSet<KeyCode>(), now = new HashSet<KeyCode>();
		internal static bool tapNext, tapNow;
		internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static bool GetKeyDown(KeyCode key) { return now.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && tapNow; }

		internal static void BeginFrame()
		{
			HashSet<KeyCode> t = now; now = next; next = t; next.Clear();
			tapNow = tapNext; tapNext = false;
		}

		internal static void EndFrame() { now.Clear(); tapNow = false; }
		internal static void Clear() { next.Clear(); now.Clear(); tapNext = tapNow = false; axes.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Log(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Host.Log("Error: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	/// <summary>Seedable (Host.Reset seeds it), so runs repeat.</summary>
	public static class Random
	{
		static System.Random rng = new System.Random(1);

		public static void InitState(int seed) { rng = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}

	public static class Screen
	{
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}

	public static class RenderSettings
	{
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; }
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class WaitForFixedUpdate { }

	/// <summary>A coroutine waits on it while keepWaiting is true (checked once a frame).</summary>
	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
}
