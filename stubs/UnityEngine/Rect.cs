// Stand-in for the Unity engine: Rect, LayerMask and Space.
namespace UnityEngine
{
	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

		public Vector2 min { get { return new Vector2(x, y); } }
		public Vector2 max { get { return new Vector2(x + width, y + height); } }
	}

	/// <summary>A set of layers as bits; Physics.Linecast takes it as an int.</summary>
	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }
	}

	public enum Space
	{
		World
	}
}
