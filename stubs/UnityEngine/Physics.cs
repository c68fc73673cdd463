// Stand-in for the Unity engine's physics: colliders, a Rigidbody that integrates its velocities at each fixed step,
// the contacts the host delivers (Host.Collide/Trigger/Leave), and Linecast against box colliders. Nothing is simulated beyond that.
namespace UnityEngine
{
	public static class Physics
	{
		/// <summary>True when the segment crosses an active BoxCollider on a layer in layerMask; the box is its transform's
		/// place, rotation and scale (a unit cube).</summary>
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
		{
			foreach (BoxCollider box in Object.FindObjectsOfType<BoxCollider>()) {
				if ((layerMask & (1 << box.gameObject.layer)) == 0) continue;
				Vector3 a = box.transform.ToLocal(start), b = box.transform.ToLocal(end);
				float t0 = 0f, t1 = 1f;
				if (Slab(a.x, b.x, ref t0, ref t1) && Slab(a.y, b.y, ref t0, ref t1) && Slab(a.z, b.z, ref t0, ref t1)) return true;
			}
			return false;
		}

		/// <summary>Narrows t0..t1 of the segment a..b to where it lies within -0.5..0.5 on one axis; false once nothing is left.</summary>
		static bool Slab(float a, float b, ref float t0, ref float t1)
		{
			if (a == b) return a >= -0.5f && a <= 0.5f;
			float u = (-0.5f - a) / (b - a), v = (0.5f - a) / (b - a);
			t0 = System.Math.Max(t0, System.Math.Min(u, v));
			t1 = System.Math.Min(t1, System.Math.Max(u, v));
			return t0 <= t1;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger { get; set; }

		/// <summary>The nearest Rigidbody on this object or its parents.</summary>
		public Rigidbody attachedRigidbody
		{
			get {
				for (Transform t = transform; t != null; t = t._parent) {
					Rigidbody rb = t.go.GetComponent<Rigidbody>();
					if (rb != null) return rb;
				}
				return null;
			}
		}
	}

	public class BoxCollider : Collider { }

	public class SphereCollider : Collider { }

	public enum ForceMode { Impulse = 1 }

	/// <summary>Mass 1, no gravity, no drag: position and rotation follow velocity and angularVelocity (radians/s).</summary>
	public class Rigidbody : Component
	{
		Vector3 v, av;
		bool sleeping;

		public Vector3 velocity { get { return v; } set { v = value; sleeping = false; } }
		public Vector3 angularVelocity { get { return av; } set { av = value; } }
		public Vector3 position { get { return transform.position; } }
		public Quaternion rotation { get { return transform.rotation; } }
		public void AddForce(Vector3 force, ForceMode mode) { velocity = v + force; }
		public bool IsSleeping() { return sleeping; }
		public void Sleep() { v = av = Vector3.zero; sleeping = true; }

		internal void Integrate(float dt)
		{
			if (sleeping) return;
			Transform t = transform;
			t.position = t.position + v * dt;
			float w = av.magnitude;
			if (w > 0f) t.rotation = Quaternion.AngleAxis(w * dt * Mathf.Rad2Deg, av / w) * t.rotation;
		}
	}

	public class Collision
	{
		internal Collision(GameObject other, Vector3 relativeVelocity, ContactPoint contact)
		{
			gameObject = other;
			this.relativeVelocity = relativeVelocity;
			contacts = new[] { contact };
		}

		public GameObject gameObject { get; }
		public Vector3 relativeVelocity { get; }
		public ContactPoint[] contacts { get; }
	}

	public struct ContactPoint
	{
		internal ContactPoint(Vector3 point, Vector3 normal, Collider thisCollider, Collider otherCollider)
		{
			this.point = point;
			this.normal = normal;
			this.thisCollider = thisCollider;
			this.otherCollider = otherCollider;
		}

		public Vector3 point { get; }
		public Vector3 normal { get; }
		public Collider thisCollider { get; }
		public Collider otherCollider { get; }
	}
}
