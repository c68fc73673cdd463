// Stand-in for the Unity engine: what the scripts set on rendering parts (Material, MeshRenderer, ParticleSystem,
// Canvas, CanvasGroup, GUIText, Gizmos). Nothing is drawn; each holds the values it was given.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>Keeps the colors and texture offsets set on it by name; floats are taken and not kept (nothing reads them).</summary>
	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public void SetColor(string name, Color value) { colors[name] = value; }
		public void SetFloat(string name, float value) { }
		public void SetTextureOffset(string name, Vector2 value) { offsets[name] = value; }

		public Color GetColor(string name) { colors.TryGetValue(name, out Color c); return c; }
		public Vector2 GetTextureOffset(string name) { offsets.TryGetValue(name, out Vector2 v); return v; }
	}

	public class MeshRenderer : Component
	{
		/// <summary>The material shared by every renderer given it (the host sets it, as the editor would).</summary>
		public Material sharedMaterial { get; set; }
	}

	public class ParticleSystem : Component
	{
		public float emissionRate { get; set; } = 10f;
		public int maxParticles { get; set; } = 1000;
		public float startSize { get; set; } = 1f;

		/// <summary>True once Play was called.</summary>
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
	}

	public class Canvas : Behaviour
	{
	}

	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; }
	}

	/// <summary>Editor-only drawing: nothing happens here.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
