// Stand-in for the Vungle SDK: no ad is available until a test's own call (Vungle.SupplyAdForTest) supplies one;
// playing it raises onAdStartedEvent, then onAdFinishedEvent with a completed view.
using System;
using System.Collections.Generic;
using UnityEngine;

public class AdFinishedEventArgs : EventArgs
{
	public bool IsCompletedView { get; internal set; }
}

public static class Vungle
{
	public static event Action onAdStartedEvent;
	public static event Action<AdFinishedEventArgs> onAdFinishedEvent;
	public static event Action<bool> adPlayableEvent;

	static int supplied;

	public static void init(string androidAppId, string iosAppId, string winAppId) { Host.Log("[Vungle] started for " + androidAppId); }

	public static bool isAdvertAvailable() { return supplied > 0; }

	public static void playAdWithOptions(Dictionary<string, object> options)
	{
		if (supplied == 0) {
			Host.Log("[Vungle] no ad to play");
			return;
		}
		supplied--;
		object incentivized;
		options.TryGetValue("incentivized", out incentivized);
		Host.Log("[Vungle] ad watched to the end (incentivized " + (incentivized ?? false) + ")");
		if (onAdStartedEvent != null) onAdStartedEvent();
		if (onAdFinishedEvent != null) onAdFinishedEvent(new AdFinishedEventArgs { IsCompletedView = true });
		if (supplied == 0 && adPlayableEvent != null) adPlayableEvent(false);
	}

	/// <summary>Test hook: one ad becomes available (adPlayableEvent says so).</summary>
	public static void SupplyAdForTest()
	{
		supplied++;
		if (adPlayableEvent != null) adPlayableEvent(true);
	}

	/// <summary>Test hook: no ad available, no handlers left from earlier tests (call before loading a scene).</summary>
	public static void ResetForTest() { supplied = 0; onAdStartedEvent = null; onAdFinishedEvent = null; adPlayableEvent = null; }
}
