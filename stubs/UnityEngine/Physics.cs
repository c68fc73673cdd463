// Stand-in for the Unity engine's physics: colliders, a Rigidbody that integrates its velocities at each fixed step,
// and the contacts the host delivers (Host.Collide/Trigger/Leave). Nothing is simulated beyond that.
namespace UnityEngine
{
	public static class Physics
	{
		/// <summary>Nothing is ever in the way.</summary>
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { return false; }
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
			if (w > 0f) t.rotation = Quaternion.AngleAxis(w * dt * 57.29578f, av / w) * t.rotation;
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
