// Stand-in for the Unity engine: the player loop and scene manager behind GameObject, MonoBehaviour,
// Application and Host (messages, coroutines, invokes, destroys, scene loads, contacts).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	internal static class Engine
	{
		internal class Scene { public string name; public int index; public Action build; }
		class Msg { public MethodInfo method; public bool hasArg; }
		class Routine { public MonoBehaviour owner; public Stack<IEnumerator> stack = new Stack<IEnumerator>(); public object wait; public double until; public int frame, fixedStep; public bool dead; }
		class Call { public MonoBehaviour owner; public string method; public double due; public float repeat; public bool dead; }
		class Contact { public GameObject a, b; public Collider ca, cb; public Collision forA, forB; }

		internal static readonly List<GameObject> objects = new List<GameObject>();   // scene objects, creation order
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Call> calls = new List<Call>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly List<Contact> contacts = new List<Contact>();
		internal static readonly List<Scene> scenes = new List<Scene>();
		internal static readonly Dictionary<string, Func<GameObject>> prefabBuilders = new Dictionary<string, Func<GameObject>>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<GameObject, string> prefabPaths = new Dictionary<GameObject, string>();
		static readonly Dictionary<(Type, string), Msg> messages = new Dictionary<(Type, string), Msg>();

		static Scene pendingLoad;
		static bool waking;
		internal static int building, prefabMode, frame, fixedStep;
		internal static bool inFixed, quit;
		internal static double time, realtime, fixedAccum;
		internal static float deltaTime, timeScale = 1f;
		internal static int loadedLevel = -1;
		internal static string loadedLevelName = "";

		internal static void Reset()
		{
			var all = new List<GameObject>();
			foreach (GameObject go in objects) all.Add(go);
			foreach (GameObject p in prefabs.Values) Collect(p, all);
			foreach (GameObject go in all) { go.destroyed = true; foreach (Component c in go.components) c.destroyed = true; }
			objects.Clear(); behaviours.Clear(); bodies.Clear(); routines.Clear(); calls.Clear(); doomed.Clear(); contacts.Clear();
			scenes.Clear(); prefabBuilders.Clear(); prefabs.Clear(); prefabPaths.Clear();
			pendingLoad = null; waking = inFixed = quit = false;
			building = prefabMode = frame = fixedStep = 0;
			time = realtime = fixedAccum = 0; deltaTime = 0f; timeScale = 1f;
			loadedLevel = -1; loadedLevelName = "";
			Input.Clear();
		}

		// ---- messages ----

		static Msg Find(Type type, string name)
		{
			if (messages.TryGetValue((type, name), out Msg msg)) return msg;
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (Type t = type; msg == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(flags))
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) { msg = new Msg { method = m, hasArg = m.GetParameters().Length == 1 }; break; }
			messages[(type, name)] = msg;
			return msg;
		}

		/// <summary>Calls a script's message if it has one; an IEnumerator result runs as a coroutine; exceptions are reported.</summary>
		internal static bool Send(MonoBehaviour mb, string name, object arg = null)
		{
			Msg msg = Find(mb.GetType(), name);
			if (msg == null) return false;
			object result;
			try { result = msg.method.Invoke(mb, msg.hasArg ? new[] { arg } : null); }
			catch (TargetInvocationException e) { Report(e.InnerException); return true; }
			if (result is IEnumerator routine) StartRoutine(mb, routine);
			return true;
		}

		/// <summary>Prints an exception as Unity's console does ("Type: message" and the first frame in the scripts) and keeps it.</summary>
		internal static void Report(Exception e)
		{
			StackFrame first = null;
			foreach (StackFrame f in new StackTrace(e, true).GetFrames()) {
				MethodBase m = f.GetMethod();
				if (m == null || m.DeclaringType == null) continue;
				if (first == null) first = f;
				if (m.DeclaringType.Assembly.GetName().Name == "Scripts") { first = f; break; }
			}
			string text = e.GetType().Name + ": " + e.Message;
			if (first != null) {
				MethodBase m = first.GetMethod();
				text += "\n  at " + m.DeclaringType.FullName + "." + m.Name + "()";
				if (first.GetFileName() != null) text += " in " + Path.GetFileName(first.GetFileName()) + ":" + first.GetFileLineNumber();
			}
			Error(text);
		}

		internal static void Error(string text) { Host.Errors.Add(text); Host.Log(text); }

		static void SendTo(GameObject go, string name, object arg)
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Send(mb, name, arg);
		}

		internal static void SendAll(string name, object arg)
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.awoken && !mb.destroyed && mb.go.activeInHierarchy) Send(mb, name, arg);
		}

		// ---- activation ----

		internal static void Added(Component c)
		{
			if (c is Rigidbody rb) bodies.Add(rb);
			if (!(c is MonoBehaviour mb)) return;
			behaviours.Add(mb);
			if (building == 0 && mb.go.activeInHierarchy) WakeOne(mb);
		}

		static void WakeOne(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
			if (mb._enabled && !mb.live && !mb.destroyed && mb.go.activeInHierarchy) { mb.live = true; Send(mb, "OnEnable"); }
		}

		static void WakeObject(GameObject go)
		{
			foreach (Component c in go.components.ToArray()) {
				if (!go.activeInHierarchy) return;
				if (c is MonoBehaviour mb && !mb.destroyed) WakeOne(mb);
			}
		}

		/// <summary>Awake and OnEnable for the active objects made since index start, in creation order.</summary>
		static void Wake(int start)
		{
			bool was = waking;
			waking = true;
			for (int i = start; i < objects.Count; i++) if (objects[i].activeInHierarchy) WakeObject(objects[i]);
			waking = was;
		}

		/// <summary>go's activeInHierarchy became on: Awake/OnEnable or OnDisable down the hierarchy; coroutines stop.</summary>
		internal static void SetLive(GameObject go, bool on)
		{
			if (go.isPrefab || (on && building > 0)) return;
			if (on) WakeObject(go);
			else foreach (Component c in go.components.ToArray()) {
				if (!(c is MonoBehaviour mb)) continue;
				StopRoutines(mb);
				if (mb.live) { mb.live = false; Send(mb, "OnDisable"); }
			}
			foreach (Transform child in go._transform.children.ToArray())
				if (child.go._active && go.activeInHierarchy == on) SetLive(child.go, on);
		}

		internal static void EnabledChanged(MonoBehaviour mb)
		{
			if (mb._enabled && !mb.live && mb.awoken && building == 0 && mb.go.activeInHierarchy) { mb.live = true; Send(mb, "OnEnable"); }
			else if (!mb._enabled && mb.live) { mb.live = false; Send(mb, "OnDisable"); }
		}

		// ---- building scenes and prefabs ----

		/// <summary>Runs a builder with messages held back, then wakes what it made (unless an outer wake pass will reach it).</summary>
		static void Build(Action build, bool deferInWake)
		{
			int start = objects.Count;
			building++;
			try { build(); } catch (Exception e) { Report(e); } finally { building--; }
			if (building == 0 && !(deferInWake && waking)) Wake(start);
		}

		internal static Scene FindScene(string name, int index)
		{
			Scene s = scenes.Find(x => name != null ? x.name == name : x.index == index);
			if (s == null) Error("Level '" + (name ?? index.ToString()) + "' couldn't be loaded because it has not been added to the build settings.");
			return s;
		}

		internal static void RequestLoad(Scene s) { if (s != null) pendingLoad = s; }

		// Additive loads asked for while a level loads: Unity adds them at the end of that frame, after OnLevelWasLoaded.
		static List<Scene> afterLoad;

		internal static void LoadAdditive(Scene s)
		{
			if (s == null) return;
			if (afterLoad != null) afterLoad.Add(s);
			else Build(s.build, true);
		}

		static void Load(Scene s)
		{
			foreach (GameObject go in objects.ToArray())
				if (go._transform._parent == null && !go.dontDestroy) Kill(go, true);
			bool first = loadedLevel < 0;
			loadedLevel = s.index;
			loadedLevelName = s.name;
			afterLoad = new List<Scene>();
			Build(s.build, false);
			// Unity sends no OnLevelWasLoaded for the first scene the player opens.
			if (!first) SendAll("OnLevelWasLoaded", s.index);
			List<Scene> added = afterLoad;
			afterLoad = null;
			foreach (Scene a in added) Build(a.build, false);
		}

		internal static GameObject LoadPrefab(string path)
		{
			if (prefabs.TryGetValue(path, out GameObject p) && p) return p;
			if (!prefabBuilders.TryGetValue(path, out Func<GameObject> build)) return null;
			prefabMode++;
			try { p = build(); } finally { prefabMode--; }
			prefabs[path] = p;
			prefabPaths[p] = path;
			return p;
		}

		internal static Object Instantiate(Object original)
		{
			if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? (original as Component)?.go;
			// Only a prefab that Resources.Load returned can be copied; Unity's Instantiate also
			// clones scene objects and their components.
			if (source == null || !prefabPaths.TryGetValue(source, out string path))
				throw new NotSupportedException("Instantiate: only a prefab that Resources.Load returned can be copied here.");
			GameObject copy = null;
			// The copy is rebuilt by the prefab's builder, so changes made to the loaded prefab at
			// run time are not carried over, whereas Unity copies the original's current state.
			Build(() => { copy = prefabBuilders[path](); copy.name = source.name + "(Clone)"; }, false);
			if (original is GameObject || copy == null) return copy;
			return copy.components.Find(original.GetType().IsInstanceOfType);
		}

		internal static void Keep(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.go;
			if (go == null) return;
			if (go._transform._parent != null) Host.Log("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects.");
			else go.dontDestroy = true;
		}

		/// <summary>The RequireComponent attribute's types, whatever its fields are called.</summary>
		internal static IEnumerable<Type> TypesIn(object attribute)
		{
			foreach (FieldInfo f in attribute.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if (f.FieldType == typeof(Type) && f.GetValue(attribute) is Type t) yield return t;
		}

		// ---- destroying ----

		internal static void Destroy(Object o)
		{
			// Destroying a prefab is silently ignored here; Unity refuses it with an error about
			// destroying assets.
			if (!Object.IsNull(o) && !(o is GameObject g && g.isPrefab)) doomed.Add(o);
		}

		static void Collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform c in go._transform.children) Collect(c.go, into);
		}

		static void Kill(Object o, bool messages)
		{
			if (Object.IsNull(o)) return;
			if (o is GameObject go) {
				var all = new List<GameObject>();
				Collect(go, all);
				if (messages) {
					foreach (GameObject g in all) foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb && mb.live) { mb.live = false; Send(mb, "OnDisable"); }
					foreach (GameObject g in all) foreach (Component c in g.components.ToArray())
						if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Send(mb, "OnDestroy");
				}
				foreach (GameObject g in all) {
					foreach (Component c in g.components) Forget(c);
					g.destroyed = true;
					objects.Remove(g);
				}
				if (go._transform._parent != null) go._transform._parent.children.Remove(go._transform);
			} else if (o is Transform) {
				Error("Destroying the Transform component is not permitted. Destroy the GameObject instead.");
			} else if (o is Component c) {
				if (messages && c is MonoBehaviour mb) {
					if (mb.live) { mb.live = false; Send(mb, "OnDisable"); }
					if (mb.awoken) Send(mb, "OnDestroy");
				}
				c.go.components.Remove(c);
				Forget(c);
			}
		}

		static void Forget(Component c)
		{
			c.destroyed = true;
			if (c is Rigidbody rb) bodies.Remove(rb);
			if (!(c is MonoBehaviour mb)) return;
			mb.live = false;
			behaviours.Remove(mb);
			StopRoutines(mb);
			foreach (Call call in calls) if (call.owner == mb) call.dead = true;
		}

		// ---- the frame ----

		internal static void Step()
		{
			frame++;
			Input.BeginFrame();
			realtime += 1.0 / 60.0;
			// Each frame advances real time by exactly 1/60 s and game time by that times
			// timeScale, unlike Unity, where frame length varies with the device.
			deltaTime = (float)(1.0 / 60.0 * timeScale);
			time += deltaTime;
			fixedAccum += deltaTime;
			while (fixedAccum >= 0.02 - 1e-7) { fixedAccum -= 0.02; FixedStep(); }
			Starts();
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.live && mb.started) Send(mb, "Update");
			foreach (Routine r in routines.ToArray())
				if (!r.dead && !(r.wait is WaitForFixedUpdate) && r.frame < frame && (!(r.wait is WaitForSeconds) || time >= r.until - 1e-6)) Advance(r);
			routines.RemoveAll(r => r.dead);
			RunCalls();
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.live && mb.started) Send(mb, "LateUpdate");
			Input.EndFrame();
			Sweep();
			if (pendingLoad != null) { Scene s = pendingLoad; pendingLoad = null; Load(s); Sweep(); }
		}

		static void Sweep()
		{
			while (doomed.Count > 0) {
				Object[] list = doomed.ToArray();
				doomed.Clear();
				foreach (Object o in list) Kill(o, true);
			}
		}

		static void Starts()
		{
			foreach (MonoBehaviour mb in behaviours.ToArray())
				if (mb.live && !mb.started) { mb.started = true; Send(mb, "Start"); }
		}

		static void FixedStep()
		{
			fixedStep++;
			inFixed = true;
			Starts();
			foreach (MonoBehaviour mb in behaviours.ToArray()) if (mb.live && mb.started) Send(mb, "FixedUpdate");
			foreach (Rigidbody rb in bodies.ToArray()) if (!rb.destroyed && rb.go.activeInHierarchy) rb.Integrate(Time.fixedDeltaTime);
			contacts.RemoveAll(c => c.ca.destroyed || c.cb.destroyed);
			// Only trigger contacts get a Stay message here; Unity also sends OnCollisionStay on
			// each physics step while a collision lasts.
			foreach (Contact c in contacts.ToArray())
				if (c.forA == null) { SendContact(c.ca, "OnTriggerStay", c.cb); SendContact(c.cb, "OnTriggerStay", c.ca); }
			foreach (Routine r in routines.ToArray()) if (!r.dead && r.wait is WaitForFixedUpdate && r.fixedStep < fixedStep) Advance(r);
			routines.RemoveAll(r => r.dead);
			inFixed = false;
		}

		// ---- coroutines ----

		internal static void StartRoutine(MonoBehaviour mb, IEnumerator e)
		{
			if (e == null) return;
			if (!mb.go.activeInHierarchy) { Error("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!"); return; }
			var r = new Routine { owner = mb };
			r.stack.Push(e);
			routines.Add(r);
			Advance(r);
		}

		/// <summary>Runs a coroutine to its next yield: null (or anything else) waits a frame, WaitForSeconds scaled time,
		/// WaitForFixedUpdate the next fixed step; a yielded IEnumerator (CustomYieldInstruction too) runs nested.</summary>
		static void Advance(Routine r)
		{
			while (!r.dead) {
				IEnumerator top = r.stack.Peek();
				bool more;
				try { more = top.MoveNext(); } catch (Exception e) { Report(e); r.dead = true; return; }
				if (r.dead) return;
				if (!more) { r.stack.Pop(); if (r.stack.Count == 0) r.dead = true; continue; }
				object y = top.Current;
				if (y is IEnumerator nested) { r.stack.Push(nested); continue; }
				// Any yielded object other than WaitForSeconds, WaitForFixedUpdate or an
				// IEnumerator waits one frame here; in Unity a yielded Coroutine, for one, waits
				// until that coroutine ends.
				r.wait = y;
				r.frame = frame;
				r.fixedStep = fixedStep;
				if (y is WaitForSeconds w) r.until = time + w.seconds;
				return;
			}
		}

		internal static void StopRoutines(MonoBehaviour mb) { foreach (Routine r in routines) if (r.owner == mb) r.dead = true; }

		// ---- invokes ----

		internal static void AddCall(MonoBehaviour mb, string method, float delay, float repeat)
		{
			calls.Add(new Call { owner = mb, method = method, due = time + delay, repeat = repeat });
		}

		internal static void CancelCalls(MonoBehaviour mb, string method)
		{
			foreach (Call c in calls) if (c.owner == mb && c.method == method) c.dead = true;
		}

		internal static bool HasCall(MonoBehaviour mb, string method)
		{
			return calls.Exists(c => !c.dead && c.owner == mb && c.method == method);
		}

		static void RunCalls()
		{
			foreach (Call c in calls.ToArray()) {
				if (c.dead || time < c.due - 1e-6) continue;
				if (c.repeat > 0f) c.due += c.repeat; else c.dead = true;
				if (!Send(c.owner, c.method)) Error("Trying to Invoke method: " + c.owner.GetType().Name + "." + c.method + " couldn't be called.");
			}
			calls.RemoveAll(c => c.dead);
		}

		// ---- contacts from the host ----

		static Collider ColliderOf(GameObject go)
		{
			Collider c = go.GetComponent<Collider>();
			if (c == null) c = go.GetComponentsInChildren<Collider>() is Collider[] cs && cs.Length > 0 ? cs[0] : null;
			// An object without a collider gets a BoxCollider added so that the host's contact can
			// be delivered; Unity reports contacts only between existing colliders, and only when
			// one of them has a Rigidbody.
			return c ?? go.AddComponent<BoxCollider>();
		}

		static void SendContact(Collider c, string name, object arg)
		{
			SendTo(c.go, name, arg);
			Rigidbody rb = c.attachedRigidbody;
			if (rb != null && rb.go != c.go) SendTo(rb.go, name, arg);
		}

		internal static void Collide(GameObject a, GameObject b, float speed)
		{
			Collider ca = ColliderOf(a), cb = ColliderOf(b);
			Vector3 pa = a._transform.position, pb = b._transform.position, mid = (pa + pb) * 0.5f;
			Vector3 n = (pa - pb).sqrMagnitude > 0f ? (pa - pb).normalized : Vector3.up;
			// The relative velocity is the host's speed along the line between the two centres and
			// the contact point is their midpoint; Unity computes both from the bodies' motion and
			// shapes.
			var c = new Contact { a = a, b = b, ca = ca, cb = cb,
				forA = new Collision(b, n * speed, new ContactPoint(mid, n, ca, cb)),
				forB = new Collision(a, n * -speed, new ContactPoint(mid, n * -1f, cb, ca)) };
			contacts.Add(c);
			SendContact(ca, "OnCollisionEnter", c.forA);
			SendContact(cb, "OnCollisionEnter", c.forB);
		}

		internal static void Trigger(GameObject a, GameObject b)
		{
			var c = new Contact { a = a, b = b, ca = ColliderOf(a), cb = ColliderOf(b) };
			contacts.Add(c);
			SendContact(c.ca, "OnTriggerEnter", c.cb);
			SendContact(c.cb, "OnTriggerEnter", c.ca);
		}

		/// <summary>Ends the contacts between a and b: OnTriggerExit for a trigger, OnCollisionExit for a collision.</summary>
		internal static void Leave(GameObject a, GameObject b)
		{
			foreach (Contact c in contacts.FindAll(x => (x.a == a && x.b == b) || (x.a == b && x.b == a))) {
				contacts.Remove(c);
				if (c.forA == null) { SendContact(c.ca, "OnTriggerExit", c.cb); SendContact(c.cb, "OnTriggerExit", c.ca); }
				else { SendContact(c.ca, "OnCollisionExit", c.forA); SendContact(c.cb, "OnCollisionExit", c.forB); }
			}
		}

		// ---- lookup ----

		/// <summary>Scene objects, each root followed by its children.</summary>
		internal static List<GameObject> Ordered()
		{
			var list = new List<GameObject>();
			foreach (GameObject go in objects) if (go._transform._parent == null) Collect(go, list);
			return list;
		}

		/// <summary>By name, or by path "a/b/c" from any object named a ("/a/b" from a root only).</summary>
		internal static GameObject Find(string path, bool activeOnly)
		{
			bool rooted = path.StartsWith("/");
			if (rooted) path = path.Substring(1);
			int slash = path.IndexOf('/');
			string first = slash < 0 ? path : path.Substring(0, slash);
			foreach (GameObject go in Ordered()) {
				if (go._name != first || (rooted && go._transform._parent != null)) continue;
				Transform t = slash < 0 ? go._transform : go._transform.Find(path.Substring(slash + 1));
				if (t != null && (!activeOnly || t.go.activeInHierarchy)) return t.go;
			}
			return null;
		}
	}
}
