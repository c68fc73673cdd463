// Stand-in for the Unity engine: the object model (Object, GameObject, Component, Behaviour, MonoBehaviour).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		internal string _name;

		/// <summary>A component's name is its object's name, as in Unity.</summary>
		public string name
		{
			get { return this is Component c ? c.gameObject._name : _name; }
			set { if (this is Component c) c.gameObject._name = value; else _name = value; }
		}

		public static void Destroy(Object obj) { Engine.Destroy(obj); }
		public static void DontDestroyOnLoad(Object target) { Engine.Keep(target); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Instantiate(original); }

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] all = FindObjectsOfType<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			var found = new List<T>();
			foreach (GameObject go in Engine.objects) {
				if (!go.activeInHierarchy) continue;
				if (go is T g) found.Add(g);
				foreach (Component c in go.components) if (c is T t) found.Add(t);
			}
			return found.ToArray();
		}

		internal static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		/// <summary>Unity's "fake null": a destroyed object equals null and tests false.</summary>
		public static implicit operator bool(Object exists) { return !IsNull(exists); }
		public static bool operator ==(Object a, Object b)
		{
			bool na = IsNull(a), nb = IsNull(b);
			return na || nb ? na && nb : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform _transform;
		internal bool _active = true, isPrefab, dontDestroy;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			_name = name;
			isPrefab = Engine.prefabMode > 0;
			_transform = new Transform();
			_transform.go = this;
			components.Add(_transform);
			if (!isPrefab) Engine.objects.Add(this);
		}

		public Transform transform { get { return _transform; } }
		public GameObject gameObject { get { return this; } }
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when the tag is not
		/// defined in the project.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public int layer { get; set; }
		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy
		{
			get { return _active && !destroyed && !isPrefab && (_transform._parent == null || _transform._parent.go.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (_active == value) return;
			bool was = activeInHierarchy;
			_active = value;
			if (was != activeInHierarchy) Engine.SetLive(this, !was);
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		public T GetComponent<T>()
		{
			foreach (Component c in components) if (c is T t) return t;
			return default(T);
		}

		/// <summary>Components on this object and its children, active objects only (Unity's default).</summary>
		public T[] GetComponentsInChildren<T>()
		{
			var found = new List<T>();
			Gather(found, false);
			return found.ToArray();
		}

		internal void Gather<T>(List<T> found, bool one)
		{
			if (!activeInHierarchy) return;
			foreach (Component c in components) if (c is T t) { found.Add(t); if (one) return; }
			foreach (Transform child in _transform.children.ToArray()) {
				child.go.Gather(found, one);
				if (one && found.Count > 0) return;
			}
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == typeof(Transform)) return _transform;
			if (type == typeof(RectTransform)) return _transform as RectTransform ?? ReplaceTransform();
			// [RequireComponent] types come first, as the editor and AddComponent add them.
			foreach (object a in type.GetCustomAttributes(typeof(RequireComponentAttribute), true))
				foreach (Type need in Engine.TypesIn(a))
					if (components.Find(need.IsInstanceOfType) == null) AddComponent(need);
			var c = (Component)Activator.CreateInstance(type, true);
			c.go = this;
			components.Add(c);
			if (!isPrefab) Engine.Added(c);
			return c;
		}

		// As in Unity: a UI object's Transform becomes a RectTransform with the same place in the hierarchy.
		RectTransform ReplaceTransform()
		{
			Transform old = _transform;
			var rt = new RectTransform { go = this, lp = old.lp, lr = old.lr, ls = old.ls, _parent = old._parent, children = old.children };
			foreach (Transform child in rt.children) child._parent = rt;
			if (old._parent != null) old._parent.children[old._parent.children.IndexOf(old)] = rt;
			components[components.IndexOf(old)] = rt;
			_transform = rt;
			old.destroyed = true;
			return rt;
		}

		/// <summary>An active object by name, or by path ("Canvas/HUD/Timer").</summary>
		public static GameObject Find(string name) { return Engine.Find(name, true); }

		/// <summary>
		/// An undefined tag gives an empty array in this stub, unlike Unity, which throws for a tag
		/// that is not defined.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.objects.FindAll(go => go.activeInHierarchy && go.tag == tag).ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject go;

		public Transform transform { get { return go._transform; } }
		public GameObject gameObject { get { return go; } }
		public T GetComponent<T>() { return go.GetComponent<T>(); }

		/// <summary>Depth first from this object, active objects only.</summary>
		public T GetComponentInChildren<T>()
		{
			var found = new List<T>();
			go.Gather(found, true);
			return found.Count > 0 ? found[0] : default(T);
		}
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set {
				if (_enabled == value) return;
				_enabled = value;
				if (this is MonoBehaviour mb) Engine.EnabledChanged(mb);
			}
		}
	}

	/// <summary>Scripts: their private Awake/OnEnable/Start/Update... are found by reflection (see Engine).</summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;

		public void Invoke(string methodName, float time) { Engine.AddCall(this, methodName, time, 0f); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { Engine.AddCall(this, methodName, time, repeatRate); }
		public void CancelInvoke(string methodName) { Engine.CancelCalls(this, methodName); }
		public bool IsInvoking(string methodName) { return Engine.HasCall(this, methodName); }
		/// <summary>
		/// Nothing is returned in this stub, unlike Unity, whose StartCoroutine returns a Coroutine
		/// that can be yielded or passed to StopCoroutine.
		/// </summary>
		public void StartCoroutine(IEnumerator routine) { Engine.StartRoutine(this, routine); }
		public void StopAllCoroutines() { Engine.StopRoutines(this); }
	}
}
