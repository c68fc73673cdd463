// Stand-in for the Unity engine: Mathf, the float helpers the scripts call (Unity's rounding: half to even).
using System;

namespace UnityEngine
{
	public struct Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180.0);
		public const float Rad2Deg = (float)(180.0 / Math.PI);

		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
		public static float Round(float f) { return (float)Math.Round(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }

		public static float Clamp01(float value) { return value < 0f ? 0f : value > 1f ? 1f : value; }

		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }

		public static float MoveTowards(float current, float target, float maxDelta)
		{
			if (Math.Abs(target - current) <= maxDelta)
				return target;
			return current + Sign(target - current) * maxDelta;
		}

		public static float PingPong(float t, float length)
		{
			float l2 = length * 2f;
			t = Math.Clamp(t - (float)Math.Floor(t / l2) * l2, 0f, l2);
			return length - Math.Abs(t - length);
		}
	}
}
