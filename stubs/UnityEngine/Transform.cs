// Stand-in for the Unity engine: Transform (hierarchy, local and world placement) and RectTransform.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		internal Vector3 lp, ls = Vector3.one;
		internal Quaternion lr = Quaternion.identity;

		public Vector3 localPosition { get { return lp; } set { lp = value; } }
		public Vector3 localScale { get { return ls; } set { ls = value; } }
		public Quaternion localRotation { get { return lr; } set { lr = value; } }
		public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value.x, value.y, value.z); } }

		public Vector3 position
		{
			get { return _parent == null ? lp : _parent.ToWorld(lp); }
			set { lp = _parent == null ? value : _parent.ToLocal(value); }
		}

		public Quaternion rotation
		{
			get { return _parent == null ? lr : _parent.rotation * lr; }
			set { lr = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } set { rotation = Quaternion.LookRotation(value); } }
		public Vector3 right { get { return rotation * Vector3.right; } }

		/// <summary>Setting the parent keeps the world position, rotation and scale, as in Unity.</summary>
		public Transform parent
		{
			get { return _parent; }
			set {
				if (value == _parent) return;
				bool was = go.activeInHierarchy;
				Vector3 p = position, s = Lossy();
				Quaternion r = rotation;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) { value.children.Add(this); go.dontDestroy = false; }
				rotation = r;
				position = p;
				Vector3 ps = value == null ? Vector3.one : value.Lossy();
				ls = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
				if (was != go.activeInHierarchy) Engine.SetLive(go, !was);
			}
		}

		public Transform root { get { Transform t = this; while (t._parent != null) t = t._parent; return t; } }

		/// <summary>A child by name or path ("a/b"), active or not.</summary>
		public Transform Find(string n)
		{
			Transform t = this;
			foreach (string part in n.Split('/')) {
				if (part.Length == 0) continue;
				Transform next = null;
				foreach (Transform c in t.children) if (c.go._name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		/// <summary>
		/// An index out of range throws ArgumentOutOfRangeException from the list here, where Unity
		/// throws its own UnityException for a child out of bounds.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }
		public void LookAt(Transform target) { LookAt(target.position); }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			if (d.sqrMagnitude > 0f) rotation = Quaternion.LookRotation(d, Vector3.up);
		}

		public void Rotate(float xAngle, float yAngle, float zAngle) { lr = lr * Quaternion.Euler(xAngle, yAngle, zAngle); }
		public void Rotate(Vector3 axis, float angle) { lr = lr * Quaternion.AngleAxis(angle, axis); }

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		public Vector3 TransformPoint(float x, float y, float z) { return ToWorld(new Vector3(x, y, z)); }
		public void Translate(float x, float y, float z) { Translate(new Vector3(x, y, z)); }
		public void Translate(Vector3 translation) { position = position + rotation * translation; }
		/// <summary>
		/// relativeTo is not read, so every such move is along world axes; that matches Unity for
		/// Space.World, the only value this Space has, whereas Unity also offers Space.Self.
		/// </summary>
		public void Translate(Vector3 translation, Space relativeTo) { position = position + translation; }

		internal Vector3 ToWorld(Vector3 p)
		{
			p = lr * Vector3.Scale(ls, p) + lp;
			return _parent == null ? p : _parent.ToWorld(p);
		}

		internal Vector3 ToLocal(Vector3 p)
		{
			if (_parent != null) p = _parent.ToLocal(p);
			p = Quaternion.Inverse(lr) * (p - lp);
			return new Vector3(Div(p.x, ls.x), Div(p.y, ls.y), Div(p.z, ls.z));
		}

		internal Vector3 Lossy() { return _parent == null ? ls : Vector3.Scale(_parent.Lossy(), ls); }
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
	}

	/// <summary>UI placement: anchoredPosition is the local x/y (anchors at the parent's pivot); rect comes from sizeDelta and pivot.</summary>
	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get { return new Vector2(lp.x, lp.y); } set { lp = new Vector3(value.x, value.y, lp.z); } }
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		public Vector2 pivot { get; set; } = new Vector2(0.5f, 0.5f);
		public Rect rect { get { return new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y); } }
	}
}
