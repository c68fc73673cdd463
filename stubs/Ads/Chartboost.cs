// Stand-in for the Chartboost SDK (rewarded videos and interstitials): nothing is cached until a test's own call
// (Chartboost.SupplyAdForTest / SupplyInterstitialForTest) supplies one; showing a supplied rewarded video
// completes it and raises didCompleteRewardedVideo, unless it was supplied as closed early.
using System;
using UnityEngine;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation HomeScreen = new CBLocation("Home Screen");

		readonly string name;

		CBLocation(string name) { this.name = name; }

		public override string ToString() { return name; }
	}

	public static class Chartboost
	{
		public static event Action<CBLocation, int> didCompleteRewardedVideo;

		static int rewardedVideos, interstitials, closedEarly;

		public static void Create() { Host.Log("[Chartboost] started"); }

		public static void setShouldPauseClickForConfirmation(bool shouldPause) { }

		public static void setAutoCacheAds(bool autoCacheAds) { }

		public static void cacheInterstitial(CBLocation location) { Host.Log("[Chartboost] cache interstitial at " + location + ": " + (interstitials > 0 ? "cached" : "none to cache")); }

		public static bool hasInterstitial(CBLocation location) { return interstitials > 0; }

		public static void showInterstitial(CBLocation location)
		{
			if (interstitials > 0) {
				interstitials--;
				Host.Log("[Chartboost] interstitial at " + location + " shown");
			} else {
				Host.Log("[Chartboost] no interstitial at " + location + " to show");
			}
		}

		public static void cacheRewardedVideo(CBLocation location) { Host.Log("[Chartboost] cache rewarded video at " + location + ": " + (rewardedVideos > 0 ? "cached" : "none to cache")); }

		public static bool hasRewardedVideo(CBLocation location) { return rewardedVideos > 0; }

		public static void showRewardedVideo(CBLocation location)
		{
			if (rewardedVideos == 0) {
				Host.Log("[Chartboost] no rewarded video at " + location + " to show");
				return;
			}
			rewardedVideos--;
			if (closedEarly > 0) {
				closedEarly--;
				Host.Log("[Chartboost] rewarded video at " + location + " closed before the end");
				return;
			}
			Host.Log("[Chartboost] rewarded video at " + location + " watched to the end");
			if (didCompleteRewardedVideo != null) didCompleteRewardedVideo(location, 1);
		}

		/// <summary>Test hook: one rewarded video is cached, paying a reward of 1 when completed; a closed early one
		/// (shown before those supplied after it) completes nothing.</summary>
		public static void SupplyAdForTest(bool closeEarly = false) { rewardedVideos++; if (closeEarly) closedEarly++; }

		/// <summary>Test hook: one interstitial is cached.</summary>
		public static void SupplyInterstitialForTest() { interstitials++; }

		/// <summary>Test hook: nothing cached, no handlers left from earlier tests (call before loading a scene).</summary>
		public static void ResetForTest() { rewardedVideos = 0; interstitials = 0; closedEarly = 0; didCompleteRewardedVideo = null; }
	}
}
