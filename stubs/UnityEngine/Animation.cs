// Stand-in for the Unity engine: Animation, AnimationClip and AnimationCurve.
using System;

namespace UnityEngine
{
	public class AnimationClip : Object
	{
		/// <summary>Seconds. Unity reads it from the clip asset; here the host sets it.</summary>
		public float length { get; set; }
	}

	/// <summary>Holds its clip; nothing is animated here.</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip { get; set; }

		public void Play() { }
		public void Stop() { }
	}

	/// <summary>Straight lines between keys, holding the end values outside them; a curve without keys gives 0.</summary>
	public class AnimationCurve
	{
		float[] times = new float[0];
		float[] values = new float[0];

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			return new AnimationCurve { times = new[] { timeStart, timeEnd }, values = new[] { valueStart, valueEnd } };
		}

		public float Evaluate(float time)
		{
			int n = times.Length;
			if (n == 0)
				return 0f;
			if (time <= times[0])
				return values[0];
			for (int i = 1; i < n; i++)
			{
				if (time <= times[i])
				{
					float span = times[i] - times[i - 1];
					float t = span > 0f ? (time - times[i - 1]) / span : 1f;
					return values[i - 1] + (values[i] - values[i - 1]) * t;
				}
			}
			return values[n - 1];
		}
	}
}
