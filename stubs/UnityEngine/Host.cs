// Stand-in for the Unity engine: the few calls the host program (host/) and the tests need to play
// the engine's part — register scenes and prefabs, step frames, give input, deliver contacts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Where Debug.Log, Application.OpenURL and the stand-ins print a line.</summary>
		public static Action<string> Log = Console.WriteLine;

		/// <summary>Exceptions thrown by scripts (messages, coroutines, invokes, host calls): printed as Unity logs them, and kept here.</summary>
		public static readonly List<string> Errors = new List<string>();

		/// <summary>True once Application.Quit was called.</summary>
		public static bool QuitRequested { get { return Engine.quit; } }

		/// <summary>Forgets every object, scene, prefab, pending call, input and time, and reloads PlayerPrefs
		/// from the file the environment names; seeds Random.</summary>
		public static void Reset(int seed = 1)
		{
			Engine.Reset();
			Errors.Clear();
			PlayerPrefs.Load();
			Random.InitState(seed);
		}

		/// <summary>A scene: build creates its objects and wires their fields; Awake and OnEnable follow once it returns.</summary>
		public static void RegisterScene(string name, int buildIndex, Action build) { Engine.scenes.Add(new Engine.Scene { name = name, index = buildIndex, build = build }); }

		/// <summary>A prefab at a Resources path; each Instantiate of what Resources.Load returns builds it afresh.</summary>
		public static void RegisterPrefab(string path, Func<GameObject> build) { Engine.prefabBuilders[path] = build; Engine.prefabs.Remove(path); }

		/// <summary>One frame of 1/60 s: fixed steps, Update, coroutines and invokes, LateUpdate, destroys, level loads.</summary>
		public static void Step() { Engine.Step(); }

		/// <summary>Input.GetKeyDown(key) is true during the next frame.</summary>
		public static void PressKey(KeyCode key) { Input.next.Add(key); }

		/// <summary>Input.GetMouseButtonDown(0) is true during the next frame.</summary>
		public static void Tap() { Input.tapNext = true; }

		/// <summary>Input.GetAxis(axis) returns value until it is held at another value.</summary>
		public static void HoldAxis(string axis, float value) { Input.axes[axis] = value; }

		/// <summary>OnCollisionEnter on both sides (the collider objects and their rigidbodies' objects).</summary>
		public static void Collide(GameObject a, GameObject b, float speed) { Engine.Collide(a, b, speed); }

		/// <summary>OnTriggerEnter on both sides, then OnTriggerStay each fixed step until Leave.</summary>
		public static void Trigger(GameObject a, GameObject b) { Engine.Trigger(a, b); }

		/// <summary>OnTriggerExit on both sides (OnCollisionExit if they had collided).</summary>
		public static void Leave(GameObject a, GameObject b) { Engine.Leave(a, b); }

		/// <summary>Every live object of the loaded scenes and of DontDestroyOnLoad, roots first then children.</summary>
		public static IEnumerable<GameObject> Objects { get { return Engine.Ordered(); } }

		/// <summary>An object by name or by path from a root ("Canvas/MainMenu/Btn - Play"), active or not.</summary>
		public static GameObject Find(string path) { return Engine.Find(path, false); }

		/// <summary>The app loses (false) or regains (true) focus: OnApplicationFocus on every script of the active objects.</summary>
		public static void Focus(bool hasFocus) { Engine.SendAll("OnApplicationFocus", hasFocus); }

		/// <summary>Prints and keeps an exception from a script the host called, as Unity's console would.</summary>
		public static void Report(Exception e) { Engine.Report(e is System.Reflection.TargetInvocationException t && t.InnerException != null ? t.InnerException : e); }

		/// <summary>Every PlayerPrefs key with its value (int, float or string), by key.</summary>
		public static IEnumerable<KeyValuePair<string, object>> Prefs { get { return PlayerPrefs.Entries(); } }
	}
}
