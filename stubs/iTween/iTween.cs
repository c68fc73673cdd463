// Stand-in for the iTween tweening library: PunchScale and ScaleFrom (GameTimer, StarsComponentHandler) tween the
// target's local scale for real over the given time on scaled time, through an iTween component added to the
// target that ends at the original scale and then removes itself.
using System;
using UnityEngine;

public class iTween : MonoBehaviour
{
	Vector3 original, from, punch;
	bool isPunch, removed;
	float time, elapsed;

	/// <summary>Out toward scale * (1 + amount) and back to the scale.</summary>
	public static void PunchScale(GameObject target, Vector3 amount, float time)
	{
		iTween tween = Begin(target, time);
		tween.isPunch = true;
		tween.punch = new Vector3(tween.original.x * amount.x, tween.original.y * amount.y, tween.original.z * amount.z);
	}

	/// <summary>From the given scale back to the scale.</summary>
	public static void ScaleFrom(GameObject target, Vector3 scale, float time)
	{
		iTween tween = Begin(target, time);
		tween.from = scale;
		target.transform.localScale = scale;
	}

	// A tween already running on the target is restarted from the same original scale.
	static iTween Begin(GameObject target, float time)
	{
		iTween tween = target.GetComponent<iTween>();
		if (tween == null || tween.removed) {
			tween = target.AddComponent<iTween>();
			tween.original = target.transform.localScale;
		}
		tween.isPunch = false;
		tween.time = time;
		tween.elapsed = 0f;
		return tween;
	}

	void Update()
	{
		elapsed += Time.deltaTime;
		if (elapsed >= time) {
			transform.localScale = original;
			removed = true;
			Destroy(this);
			return;
		}
		float t = elapsed / time;
		transform.localScale = isPunch ? original + punch * MathF.Sin(MathF.PI * t) : Vector3.Lerp(from, original, t);
	}
}
