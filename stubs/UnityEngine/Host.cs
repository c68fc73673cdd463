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
		public static bool QuitRequested { get { throw new NotImplementedException(); } }

		/// <summary>Forgets every object, scene, prefab, pending call, input and time, and reloads PlayerPrefs
		/// from the file the environment names; seeds Random.</summary>
		public static void Reset(int seed = 1) { throw new NotImplementedException(); }

		/// <summary>A scene: build creates its objects and wires their fields; Awake and OnEnable follow once it returns.</summary>
		public static void RegisterScene(string name, int buildIndex, Action build) { throw new NotImplementedException(); }

		/// <summary>A prefab at a Resources path; each Instantiate of what Resources.Load returns builds it afresh.</summary>
		public static void RegisterPrefab(string path, Func<GameObject> build) { throw new NotImplementedException(); }

		/// <summary>One frame of 1/60 s: fixed steps, Update, coroutines and invokes, LateUpdate, destroys, level loads.</summary>
		public static void Step() { throw new NotImplementedException(); }

		/// <summary>Steps frames until the given seconds of frame time have passed.</summary>
		public static void Wait(float seconds) { throw new NotImplementedException(); }

		/// <summary>Input.GetKeyDown(key) is true during the next frame.</summary>
		public static void PressKey(KeyCode key) { throw new NotImplementedException(); }

		/// <summary>Input.GetMouseButtonDown(0) is true during the next frame.</summary>
		public static void Tap() { throw new NotImplementedException(); }

		/// <summary>Input.GetAxis(axis) returns value until it is held at another value.</summary>
		public static void HoldAxis(string axis, float value) { throw new NotImplementedException(); }

		/// <summary>OnCollisionEnter on both sides (the collider objects and their rigidbodies' objects).</summary>
		public static void Collide(GameObject a, GameObject b, float speed) { throw new NotImplementedException(); }

		/// <summary>OnTriggerEnter on both sides, then OnTriggerStay each fixed step until Leave.</summary>
		public static void Trigger(GameObject a, GameObject b) { throw new NotImplementedException(); }

		/// <summary>OnTriggerExit on both sides.</summary>
		public static void Leave(GameObject a, GameObject b) { throw new NotImplementedException(); }

		/// <summary>Every live object of the loaded scenes and of DontDestroyOnLoad, roots first then children.</summary>
		public static IEnumerable<GameObject> Objects { get { throw new NotImplementedException(); } }

		/// <summary>An object by name or by path from a root ("Canvas/MainMenu/Btn - Play"), active or not.</summary>
		public static GameObject Find(string path) { throw new NotImplementedException(); }
	}
}
