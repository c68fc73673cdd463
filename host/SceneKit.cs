// What the Unity editor does when it lays out a scene: make objects under a parent, add components,
// and wire the plain widgets a script's serialized fields point at.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

namespace GameHost
{
	static class SceneKit
	{
		static readonly Type[] widgetTypes = { typeof(Text), typeof(Image), typeof(Slider), typeof(Button), typeof(InputField),
			typeof(ScrollRect), typeof(CanvasGroup), typeof(AudioSource), typeof(ParticleSystem), typeof(Animation), typeof(RectTransform) };

		/// <summary>A car's four wheels, as the car scripts list them.</summary>
		public static readonly string[] wheelNames = { "Wheel_FL", "Wheel_FR", "Wheel_RL", "Wheel_RR" };

		/// <summary>Rows on a leaderboard page.</summary>
		public const int BoardRows = 10;

		/// <summary>The message of every popup shown when no rewarded video is ready.</summary>
		public const string NoVideo = "No video is available right now. Please try again later.";

		/// <summary>A new object; under a parent it sits at the parent's place, as the editor's new child does.</summary>
		public static GameObject Make(string name, Transform parent = null)
		{
			var go = new GameObject(name);
			if (parent) {
				go.transform.parent = parent;
				go.transform.localPosition = Vector3.zero;
				go.transform.localRotation = Quaternion.identity;
				go.transform.localScale = Vector3.one;
			}
			return go;
		}

		/// <summary>A child object of the given name holding a new component of type T.</summary>
		public static T Add<T>(string name, Transform parent) where T : Component
		{
			return Make(name, parent).AddComponent<T>();
		}

		/// <summary>The generic pass: each null public field of c that holds a GameObject, Transform or plain widget gets
		/// a child object named after the field, as an editor would have wired it; a null AnimationCurve becomes the
		/// straight 0..1 ramp. Fields named in skip stay null. Cross-references, arrays and values are set by hand.</summary>
		public static T Fill<T>(T c, params string[] skip) where T : Component
		{
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				if (Array.IndexOf(skip, f.Name) >= 0) continue;
				if (f.FieldType == typeof(AnimationCurve)) { if (f.GetValue(c) == null) f.SetValue(c, AnimationCurve.Linear(0, 0, 1, 1)); continue; }
				if (f.GetValue(c) as UnityEngine.Object) continue;
				if (f.FieldType == typeof(GameObject)) f.SetValue(c, Make(f.Name, c.transform));
				else if (f.FieldType == typeof(Transform)) f.SetValue(c, Make(f.Name, c.transform).transform);
				else if (Array.IndexOf(widgetTypes, f.FieldType) >= 0) f.SetValue(c, Make(f.Name, c.transform).AddComponent(f.FieldType));
			}
			return c;
		}

		/// <summary>Add, then Fill: a child holding T with its plain widgets wired.</summary>
		public static T Part<T>(string name, Transform parent, params string[] skip) where T : Component
		{
			return Fill(Add<T>(name, parent), skip);
		}

		/// <summary>A place: an object at a world position, turned yaw degrees about the vertical.</summary>
		public static Transform Point(string name, Vector3 at, float yaw, Transform parent = null)
		{
			Transform t = Make(name, parent).transform;
			t.position = at;
			t.eulerAngles = new Vector3(0, yaw, 0);
			return t;
		}

		/// <summary>A UI object: a child with a RectTransform, inactive if asked.</summary>
		public static GameObject UI(string name, Transform parent, bool active = true)
		{
			GameObject go = Make(name, parent);
			go.AddComponent<RectTransform>();
			if (!active)
				go.SetActive(false);
			return go;
		}

		public static T UI<T>(string name, Transform parent, bool active = true) where T : Component
		{
			return UI(name, parent, active).AddComponent<T>();
		}

		/// <summary>A list of leaderboard rows; each rank-change arrow is a text inside its own hidden object
		/// ("Up " + arrow, "Down " + arrow).</summary>
		public static LBEntryStub[] Entries(string list, Transform parent, int count, string arrow, bool shown = true)
		{
			Transform t = UI(list, parent, shown).transform;
			var entries = new LBEntryStub[count];
			for (int i = 0; i < count; i++) {
				LBEntryStub e = entries[i] = UI<LBEntryStub>("Entry" + (i + 1), t);
				e.upArrowRank = UI<Text>("upArrowRank", UI("Up " + arrow, e.transform, false).transform);
				e.downArrowRank = UI<Text>("downArrowRank", UI("Down " + arrow, e.transform, false).transform);
				Fill(e);
			}
			return entries;
		}
	}
}
