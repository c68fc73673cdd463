// Stand-in for the Unity engine: Camera, a perspective projection from its object's place (no rendering).
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		/// <summary>Vertical field of view in degrees.</summary>
		public float fieldOfView { get; set; } = 60f;
		public float farClipPlane { get; set; } = 1000f;

		/// <summary>The first enabled Camera on an active object tagged "MainCamera".</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
				{
					Camera c = go.GetComponent<Camera>();
					if (c && c.enabled)
						return c;
				}
				return null;
			}
		}

		public float aspect { get { return Screen.height > 0 ? (float)Screen.width / Screen.height : 1f; } }

		/// <summary>x and y from 0 to 1 across the view (0.5, 0.5 in the middle); z is the distance along the camera's forward.</summary>
		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			float z = Math.Abs(p.z) < 1e-6f ? 1e-6f : p.z;
			return new Vector3(0.5f + 0.5f * p.x / (z * h * aspect), 0.5f + 0.5f * p.y / (z * h), p.z);
		}

		/// <summary>The viewport point in pixels of the Screen; z stays the distance.</summary>
		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 v = WorldToViewportPoint(position);
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}
	}
}
